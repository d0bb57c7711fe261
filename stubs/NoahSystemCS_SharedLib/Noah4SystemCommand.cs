// Stand-in for NoahSystemCS_SharedLib, the types the server's business layer shares with its clients
// (outside code): the system command that BusinessAPI.HandleNoahDataWrapper carries, and the Noah ES app
// data object it answers with. Members that callers use only.
namespace NoahSystemCS_SharedLib
{
    /// <summary>
    /// The commands the callers in this tree send.
    /// </summary>
    public enum Noah4SystemCommandEnum
    {
        GetNoahESApps,
        GET_CONFIG_INFODB,
        GET_ALL_CONFIG_SCOPES_INFODB,
        ADD_CONFIG_INFODB,
        REMOVE_CONFIG_INFODB,
    }

    public partial class Noah4SystemCommand
    {
        public Noah4SystemCommandEnum Command { get; set; }

        public object Data { get; set; }
    }
}

namespace NoahDataObjects
{
    /// <summary>
    /// A Noah ES app known to the business layer; its callers here only pass it on.
    /// </summary>
    public partial class NoahESApp
    {
    }
}
