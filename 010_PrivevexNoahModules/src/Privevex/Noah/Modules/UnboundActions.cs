using System;
using System.Collections.Generic;
using Privevex.Noah.ClientIF;
using Privevex.Noah.Modules.ModularFramework;

namespace Privevex.Noah.Modules
{
    /// <summary>A handler in the chain the EventPublisher hands each host event to; true stops the chain.</summary>
    internal interface IChain
    {
        bool HandleRequest(INCEventArgs a);
    }

    /// <summary>What CNoahClient.Initialize hands to ModuleCallBack for the host's result notifications.</summary>
    internal interface ICallbackHandler
    {
    }

    /// <summary>Hands each event the dispatcher takes from its queue to the chains, then to the module.</summary>
    internal class EventPublisher
    {
        private readonly List<IChain> chains_ = new List<IChain>();
        private readonly ModuleAPI moduleAPI_;

        public EventPublisher(ModuleAPI moduleAPI)
        {
            moduleAPI_ = moduleAPI;
        }

        public void Add(IChain chain)
        {
            lock (chains_) chains_.Add(chain);
        }

        /// <summary>Publishes one event.</summary>
        public void DEMOLLNMHLEHCOGKHAMPBBMFNADILCBFMICF(INCEventArgs args)
        {
            IChain[] chains;
            lock (chains_) chains = chains_.ToArray();
            foreach (IChain chain in chains)
            {
                if (chain.HandleRequest(args)) break;
            }
            moduleAPI_.OnPublished(args);
        }
    }

    /// <summary>The unbound actions (data not yet bound to a session) the host holds for this module.</summary>
    public class UnboundActions : List<UnboundAction>
    {
        /// <summary>The record with this action id; a missing id gives null when allowMissing, else throws.</summary>
        public UnboundAction Get(int actionId, bool allowMissing)
        {
            UnboundAction action = Find(a => a.Id == actionId);
            if (action == null && !allowMissing)
                throw new KeyNotFoundException("Unbound action " + actionId + " is not in the list.");
            return action;
        }

        /// <summary>Adds a record.</summary>
        internal void OBMENMLEKNALKIDBKMLPNFOHEGLPCBHPIMBK(UnboundAction action)
        {
            Add(action);
        }

        /// <summary>Removes a record; false when it was not in the list.</summary>
        internal bool GPIEAOIINBILGCBCDDEPECFFOLGNMKDENGDK(UnboundAction action)
        {
            return Remove(action);
        }
    }

    /// <summary>One unbound action as the host holds it.</summary>
    public class UnboundAction
    {
        private IUnBoundAction action_;

        internal UnboundAction(IUnBoundAction action, UnboundActions parent)
        {
            action_ = action;
            Parent = parent;
            ReferencedActions = action.ReferencedActions;
        }

        public int Id => action_.Id;

        /// <summary>The ids of other unbound actions this one refers to; null when it refers to none.</summary>
        public int[] ReferencedActions { get; set; }

        public UnboundActions Parent { get; set; }

        /// <summary>The lock state text the host last reported.</summary>
        public string LockState { get; private set; }

        /// <summary>Reads the record again from the host after it changed.</summary>
        internal void ELIAIKLDNACODBFCEHMDIIIBLIPCMMMBPNLN()
        {
            CNoahClient client = ModuleContext.GetClient();
            action_ = ((IClientCore)client.client_).GetUnBoundAction(client.InstanceId, Id);
            ReferencedActions = action_.ReferencedActions;
        }

        /// <summary>Records the lock state text.</summary>
        internal void GIEDPBDGKNCDMICFGCGEGNIBDFCJLOKGAAJI(string lockState)
        {
            LockState = lockState;
        }
    }
}
