// Stand-in for the module side of Privevex.Noah.ClientIF (outside code: the host's connection to the modules it
// starts). A module connects through NoahClientConnect.Connect while the client core is signed on (ClientCore.cs),
// gets an instance id, and from then on receives the host's events through the delegate it gave. The host's data
// (Noah version, current patient and user, action data, unbound actions, global client settings, module
// configurations) is kept in this client core's own state; the Set/Add/Delete methods below are the host's side of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Privevex.Noah.ClientIF
{
    public enum NCEventType
    {
        Transport,
        UnboundActionAdded,
        UnboundActionChanged,
        UnboundActionDeleted,
        UnboundActionBound,
        UnboundActionUnbound,
        UnboundActionLocked,
        UnboundActionUnlocked,
    }

    public interface INCEventArgs
    {
        NCEventType EventType { get; }
        int ActionId { get; }
        int SessionId { get; }
    }

    [Serializable]
    public class NCEventArgs : INCEventArgs
    {
        public NCEventArgs(NCEventType eventType, int actionId, int sessionId)
        {
            EventType = eventType;
            ActionId = actionId;
            SessionId = sessionId;
        }

        public NCEventType EventType { get; }
        public int ActionId { get; }
        public int SessionId { get; }
    }

    public delegate void NCEventDelegate(INCEventArgs args);

    /// <summary>The module's callback object; the host keeps it for the connection.</summary>
    public interface IMSCallBack
    {
    }

    public interface IUnBoundAction
    {
        int Id { get; }
        int[] ReferencedActions { get; }
        bool IsRemoved(int instanceId);
    }

    /// <summary>An unbound action held by the host. A deleted one stays listed, flagged as removed.</summary>
    [Serializable]
    public class UnBoundAction : IUnBoundAction
    {
        internal bool Removed;

        public UnBoundAction(int id, int[] referencedActions)
        {
            Id = id;
            ReferencedActions = referencedActions;
        }

        public int Id { get; }
        public int[] ReferencedActions { get; }

        public bool IsRemoved(int instanceId) => Removed;
    }

    [Serializable]
    public class NoahProperties
    {
        public Version NoahVersion { get; set; }
    }

    public partial interface IClientCore
    {
        object GetGlobalClientSettings(int instanceId, string name);
        IUnBoundAction[] GetUnBoundActions(int instanceId);
        IUnBoundAction GetUnBoundAction(int instanceId, int actionId);
        NoahProperties GetNoahProperties(int instanceId);
        byte[] GetActionData(int instanceId, int actionId);
        object GetCurrentPatient(int instanceId);
        object GetCurrentUser(int instanceId);
        void PutConfiguration(int instanceId, int moduleId, string key, byte[] configuration);
        byte[] GetConfiguration(int instanceId, int moduleId, string key);
        bool DeleteConfiguration(int instanceId, int moduleId, string key);
    }

    public partial class NoahClientConnect
    {
        /// <summary>Connects a module to the host; null when the client core is not signed on.</summary>
        public INoahClient Connect(NCEventDelegate eventHandler, NoahAppType appType, IMSCallBack callBack, out int instanceId)
        {
            instanceId = 0;
            if (!(IoC.Core.SendRequest(PluginRequests.ClientConnected, null) is true)) return null;
            instanceId = IoC.Core.AddModuleConnection(eventHandler, callBack);
            return IoC.Core;
        }

        public void Disconnect(int instanceId)
        {
            IoC.Core.RemoveModuleConnection(instanceId);
        }
    }

    public partial class ClientCore
    {
        private readonly object moduleLock = new object();
        private readonly Dictionary<int, NCEventDelegate> moduleConnections = new Dictionary<int, NCEventDelegate>();
        private readonly Dictionary<int, IMSCallBack> moduleCallBacks = new Dictionary<int, IMSCallBack>();
        private readonly List<UnBoundAction> unBoundActions = new List<UnBoundAction>();
        private readonly Dictionary<string, object> globalClientSettings = new Dictionary<string, object>();
        private readonly Dictionary<string, byte[]> configurations = new Dictionary<string, byte[]>();
        private readonly Dictionary<int, byte[]> actionData = new Dictionary<int, byte[]>();
        private Version noahVersion;
        private object currentPatient;
        private object currentUser;

        internal int AddModuleConnection(NCEventDelegate eventHandler, IMSCallBack callBack)
        {
            lock (moduleLock)
            {
                int instanceId = ++lastInstanceId;
                moduleConnections.Add(instanceId, eventHandler);
                moduleCallBacks.Add(instanceId, callBack);
                return instanceId;
            }
        }

        internal void RemoveModuleConnection(int instanceId)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                moduleConnections.Remove(instanceId);
                moduleCallBacks.Remove(instanceId);
            }
        }

        private void CheckConnected(int instanceId)
        {
            if (!moduleConnections.ContainsKey(instanceId))
                throw new InvalidOperationException("No module is connected with instance id " + instanceId + ".");
        }

        public object GetGlobalClientSettings(int instanceId, string name)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                return globalClientSettings.TryGetValue(name, out object value) ? value : null;
            }
        }

        public IUnBoundAction[] GetUnBoundActions(int instanceId)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                return unBoundActions.ToArray();
            }
        }

        public IUnBoundAction GetUnBoundAction(int instanceId, int actionId)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                return unBoundActions.FirstOrDefault(a => a.Id == actionId)
                    ?? throw new ArgumentException("No unbound action " + actionId + ".", nameof(actionId));
            }
        }

        public NoahProperties GetNoahProperties(int instanceId)
        {
            lock (moduleLock) CheckConnected(instanceId);
            return new NoahProperties { NoahVersion = noahVersion };
        }

        public byte[] GetActionData(int instanceId, int actionId)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                return actionData.TryGetValue(actionId, out byte[] data) ? data
                    : throw new ArgumentException("No action " + actionId + ".", nameof(actionId));
            }
        }

        public object GetCurrentPatient(int instanceId)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                return currentPatient;
            }
        }

        public object GetCurrentUser(int instanceId)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                return currentUser;
            }
        }

        public void PutConfiguration(int instanceId, int moduleId, string key, byte[] configuration)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                configurations[moduleId + "/" + key] = configuration;
            }
        }

        public byte[] GetConfiguration(int instanceId, int moduleId, string key)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                return configurations.TryGetValue(moduleId + "/" + key, out byte[] configuration) ? configuration : null;
            }
        }

        public bool DeleteConfiguration(int instanceId, int moduleId, string key)
        {
            lock (moduleLock)
            {
                CheckConnected(instanceId);
                return configurations.Remove(moduleId + "/" + key);
            }
        }

        // The host's side: what the user does in the host.

        public void SetNoahVersion(Version version)
        {
            lock (moduleLock) noahVersion = version;
        }

        public void SetCurrentPatient(object patient)
        {
            lock (moduleLock) currentPatient = patient;
        }

        public void SetCurrentUser(object user)
        {
            lock (moduleLock) currentUser = user;
        }

        public void SetActionData(int actionId, byte[] data)
        {
            lock (moduleLock) actionData[actionId] = data;
        }

        public void SetGlobalClientSetting(string name, object value)
        {
            lock (moduleLock) globalClientSettings[name] = value;
        }

        public void AddUnBoundAction(int actionId, int[] referencedActions)
        {
            lock (moduleLock) unBoundActions.Add(new UnBoundAction(actionId, referencedActions));
            RaiseModuleEvent(NCEventType.UnboundActionAdded, actionId);
        }

        public void DeleteUnBoundAction(int actionId)
        {
            lock (moduleLock) unBoundActions.First(a => a.Id == actionId).Removed = true;
            RaiseModuleEvent(NCEventType.UnboundActionDeleted, actionId);
        }

        /// <summary>Calls every connected module's event delegate, outside the lock.</summary>
        private void RaiseModuleEvent(NCEventType eventType, int actionId)
        {
            NCEventDelegate[] handlers;
            lock (moduleLock) handlers = moduleConnections.Values.ToArray();
            foreach (NCEventDelegate handler in handlers)
                handler(new NCEventArgs(eventType, actionId, 0));
        }
    }
}
