using System;
using Privevex.Noah.ClientIF;
using Privevex.Noah.Modules.Events;
using Privevex.Noah.Modules.ModularFramework;

namespace Privevex.Noah.Modules
{
    /// <summary>
    /// The class a module uses to connect to the host: Init connects through CNoahClient, events from the host
    /// are queued by the EventQueueDispatcher and handed to the chains (unbound actions) and then to NoahEvent.
    /// </summary>
    public class ModuleAPI : IDisposable, ICallbackHandler
    {
        private EventPublisher publisher_;
        private EventQueueDispatcher dispatcher_;
        private UnboundActionChain unboundActionChain_;

        /// <summary>Raised on the dispatcher's thread for every host event, after the chains have handled it.</summary>
        public event Action<INCEventArgs> NoahEvent;

        public void Init(int moduleId)
        {
            publisher_ = new EventPublisher(this);
            dispatcher_ = new EventQueueDispatcher(publisher_);
            ModuleContext.GetClient().Initialize(OnNCEvent, moduleId, this);
            unboundActionChain_ = new UnboundActionChain();
            unboundActionChain_.Load();
            publisher_.Add(unboundActionChain_);
        }

        public int ModuleId => ModuleContext.GetClient().ModuleId;

        public Patient CurrentPatient => (Patient)ClientCore.GetCurrentPatient(InstanceId);

        public User CurrentUser => (User)ClientCore.GetCurrentUser(InstanceId);

        public NoahProperties Properties => ModuleContext.GetClient().Properties;

        public bool EditOldActions
        {
            get { return ModuleContext.GetClient().EditOldActions; }
            set { ModuleContext.GetClient().EditOldActions = value; }
        }

        public UnboundActions UnboundActions => unboundActionChain_.Actions;

        /// <summary>The data (blob) of the host's action with that id.</summary>
        public byte[] GetActionData(int actionId)
        {
            return ClientCore.GetActionData(InstanceId, actionId);
        }

        /// <summary>The module's own configuration, kept by the host per module id and key.</summary>
        public void PutConfiguration(string key, byte[] configuration)
        {
            ClientCore.PutConfiguration(InstanceId, ModuleId, key, configuration);
        }

        public byte[] GetConfiguration(string key)
        {
            return ClientCore.GetConfiguration(InstanceId, ModuleId, key);
        }

        public bool DeleteConfiguration(string key)
        {
            return ClientCore.DeleteConfiguration(InstanceId, ModuleId, key);
        }

        internal void OnPublished(INCEventArgs args)
        {
            NoahEvent?.Invoke(args);
        }

        private bool OnNCEvent(INCEventArgs args)
        {
            dispatcher_.Enqueue(args);
            return true;
        }

        private static int InstanceId => ModuleContext.GetClient().InstanceId;

        private static IClientCore ClientCore
        {
            get
            {
                IClientCore core = (IClientCore)ModuleContext.GetClient().client_;
                if (core == null) throw new InvalidOperationException("NOAH client is not connected.");
                return core;
            }
        }

        public void Dispose()
        {
            // The dispatcher publishes what was queued before the client disconnects.
            if (dispatcher_ != null) dispatcher_.Dispose();
            dispatcher_ = null;
            ModuleContext.GetClient().Dispose();
        }
    }
}
