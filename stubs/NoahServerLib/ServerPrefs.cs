// Stand-in for NoahServerLib (the server library, outside code): only the service name that 025 installs and
// runs under.
namespace NoahServerLib {
    public static class ServerPrefs {
        public const string ServerServiceName = "NoahServerService";
    }
}
