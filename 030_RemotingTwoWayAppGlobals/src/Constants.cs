/*
 * Shared string constants; being const, their values are compiled into each referencing assembly,
 * so changing one means rebuilding those assemblies.
 */
namespace RemotingTwoWay.App.Globals
{
    public class Constants
    {
        public const string RemotingChannelName = "remoting-tcp";
        public const string remoteableObjectUri = "NoahDownloadServer";
    }
}
