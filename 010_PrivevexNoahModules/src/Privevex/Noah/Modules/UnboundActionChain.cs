/*
 * Keeps an in-memory collection of the unbound actions for the current client instance and updates
 * it as notification events arrive. Load builds the collection from the client core. HandleRequest
 * then acts on each event type. Added and unbound events fetch the action and pass it to the
 * collection. Deleted and bound events detach and remove the entry, then strip its id from other
 * actions' reference lists. Changed, locked and unlocked events call methods on the existing
 * entry. Load must run before events are handled, because every handler works on the collection it
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Privevex.Noah.ClientIF;
using Privevex.Noah.Modules.ModularFramework;

namespace Privevex.Noah.Modules
{
    internal partial class UnboundActionChain : IChain
    {
        /// <summary>
        /// Assigned in the static constructor.
        /// </summary>
        private static readonly ILog log;
        /// <summary>
        /// Null until Load runs; each Load replaces it with a new collection.
        /// </summary>
        private UnboundActions iUnboundActions;

        public UnboundActions Actions { get { return iUnboundActions; } }

        /// <summary>
        /// Rebuilds the reference array of each action that contains actionId, dropping every
        /// occurrence and keeping the rest in order; e.g. [3,5,3,7] with id 3 becomes [5,7], and
        /// [3] becomes null. A null collection gives a count of zero, so nothing happens.
        /// </summary>
        public void RemoveReferences(int actionId)
        {
            int count = iUnboundActions != null ? iUnboundActions.Count : 0;
            for (int i = 0; i < count; i++)
            {
                int action_length = iUnboundActions[i].ReferencedActions != null ? iUnboundActions[i].ReferencedActions.Length : 0;
                if (action_length <= 0)
                    continue;

                // Actions that never reference the id keep their existing array instance
                // untouched.
                bool found = false;
                List<int> reference_list = null;
                for (int j = 0; j < action_length; j++)
                {
                    if (actionId != iUnboundActions[i].ReferencedActions[j])
                    {
                        if (reference_list == null)
                            reference_list = new List<int>();
                        reference_list.Add(iUnboundActions[i].ReferencedActions[j]);
                    }
                    else
                    {
                        found = true;
                    }
                }

                if (!found)
                    continue;

                // The list stays null when every entry matched, which leads to the null branch.
                int size = reference_list != null ? reference_list.Count : 0;
                if (size != 0)
                    iUnboundActions[i].ReferencedActions = reference_list.ToArray();
                else
                    iUnboundActions[i].ReferencedActions = null;
            }
        }

        public void Load()
        {
            iUnboundActions = new UnboundActions();
            // Actions reported as removed for this instance are left out of the collection.
            foreach (IUnBoundAction action in ClientCore.GetUnBoundActions(Host.InstanceId))
            {
                if (!action.IsRemoved(Host.InstanceId))
                    iUnboundActions.OBMENMLEKNALKIDBKMLPNFOHEGLPCBHPIMBK(new UnboundAction(action, iUnboundActions));
            }
        }

        /// <summary>
        /// Returns true for the seven unbound-action event types it handles, and false for any
        /// other type.
        /// </summary>
        bool IChain.HandleRequest(INCEventArgs a)
        {
            switch (a.EventType)
            {
                case NCEventType.UnboundActionAdded:
                    LogEvent(714, a);
                    AddAction(a.ActionId);
                    return true;
                case NCEventType.UnboundActionChanged:
                    LogEvent(2004, a);
                    // Failures here are logged with the action id and message, and the event still
                    // counts as handled.
                    try
                    {
                        iUnboundActions.Get(a.ActionId, false).ELIAIKLDNACODBFCEHMDIIIBLIPCMMMBPNLN();
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat(GetText(2110), a.ActionId, ex.Message);
                    }
                    return true;
                case NCEventType.UnboundActionDeleted:
                    LogEvent(1492, a);
                    RemoveAction(a.ActionId, 1598, 1730);
                    return true;
                case NCEventType.UnboundActionUnbound:
                    LogEvent(1898, a);
                    AddAction(a.ActionId);
                    return true;
                case NCEventType.UnboundActionBound:
                    LogEvent(820, a);
                    RemoveAction(a.ActionId, 926, 1040);
                    return true;
                case NCEventType.UnboundActionLocked:
                    LogEvent(1348, a);
                    // The locked and unlocked events call the same method and differ only in the
                    // text passed.
                    iUnboundActions.Get(a.ActionId, false).GIEDPBDGKNCDMICFGCGEGNIBDFCJLOKGAAJI(GetText(1454));
                    return true;
                case NCEventType.UnboundActionUnlocked:
                    LogEvent(1204, a);
                    iUnboundActions.Get(a.ActionId, false).GIEDPBDGKNCDMICFGCGEGNIBDFCJLOKGAAJI(GetText(1310));
                    return true;
                default:
                    return false;
            }
        }

        public UnboundActionChain()
        {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
            OnConstructed(this);
        }

        static UnboundActionChain()
        {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
            // In a static constructor, GetCurrentMethod().DeclaringType is this class, so the
            // logger is named after it.
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        private void AddAction(int actionId)
        {
            // Fetches the action from the client core by id and wraps it together with the
            // collection.
            iUnboundActions.OBMENMLEKNALKIDBKMLPNFOHEGLPCBHPIMBK(new UnboundAction(ClientCore.GetUnBoundAction(Host.InstanceId, actionId), iUnboundActions));
        }

        /// <summary>
        /// Clears the entry's Parent, then passes the entry to the collection. A false result logs
        /// notRemovedTextId, and an exception logs errorTextId. RemoveReferences runs after the try
        /// block, so references are stripped either way.
        /// </summary>
        private void RemoveAction(int actionId, int notRemovedTextId, int errorTextId)
        {
            try
            {
                iUnboundActions.Get(actionId, false).Parent = null;
                if (!iUnboundActions.GPIEAOIINBILGCBCDDEPECFFOLGNMKDENGDK(iUnboundActions.Get(actionId, false)))
                    log.ErrorFormat(GetText(notRemovedTextId), actionId);
            }
            catch (Exception ex)
            {
                log.ErrorFormat(GetText(errorTextId), actionId, ex.Message);
            }
            RemoveReferences(actionId);
        }

        private static void LogEvent(int textId, INCEventArgs a)
        {
            // Checking IsInfoEnabled first skips the text lookup and formatting when info logging
            // is off.
            if (log.IsInfoEnabled)
                log.InfoFormat(GetText(textId), a.EventType, a.ActionId, a.SessionId);
        }

        private static string GetText(int id)
        {
            return OLEBDAOHIOFJKFHFAOIKHCOOBLDAJGHOKPEM.DIFHNHCNBFGPFPFFJMFHEIAGNMJFEAKCKLGF.GLNHMJFBLNOHICAMEBKHBONINMAAMNECGLNC(id);
        }

        private static CNoahClient Host
        {
            // The client is looked up through ModuleContext on every access rather than stored.
            get { return ModuleContext.GetClient(); }
        }

        private static IClientCore ClientCore
        {
            // The cast throws InvalidCastException if client_ is not an IClientCore.
            get { return (IClientCore)Host.client_; }
        }
    }
}
