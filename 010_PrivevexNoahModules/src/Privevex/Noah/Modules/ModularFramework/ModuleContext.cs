using System;
using Privevex.Noah.ClientIF;

namespace Privevex.Noah.Modules.ModularFramework
{
    /// <summary>Holds the one CNoahClient of the module process.</summary>
    internal static class ModuleContext
    {
        private static readonly CNoahClient client_ = new CNoahClient();

        internal static CNoahClient GetClient()
        {
            return client_;
        }
    }

    internal static class Common
    {
        /// <summary>The host's environment properties for the connected client.</summary>
        internal static object GetNoahProperties()
        {
            CNoahClient client = ModuleContext.GetClient();
            return ((IClientCore)client.client_).GetNoahProperties(client.InstanceId);
        }
    }

    /// <summary>The callback object the host holds for this module's connection.</summary>
    internal class ModuleCallBack : MarshalByRefObject, IMSCallBack
    {
        private readonly ICallbackHandler handler_;

        internal ModuleCallBack(ICallbackHandler handler)
        {
            handler_ = handler;
        }

        /// <summary>An unlimited lease, as for the event handler: the host keeps it for the whole connection.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
