using System;
using System.Diagnostics;
using Privevex.Noah.ClientIF;
using PRIVEVEX.Noah.CommonUtil;
using static log4net.l;

namespace NoahNetworkTool
{
    /// <summary>
    /// The connection test: asks the client core whether the session of this instance is still
    /// connected to its server, and logs how long the requests took.
    /// </summary>
    internal class ConnectionTest
    {
        internal ExitCode StartTest(int instanceId)
        {
            IClientCore core = IoC.GetCore();
            long start = Stopwatch.GetTimestamp();
            bool connected = core.SendRequest(PluginRequests.ClientConnected, null) is true;
            NetworkConnectionInformation server = core.SendRequest(PluginRequests.NetConnInfo, null) as NetworkConnectionInformation;
            int sessionInstanceId = Convert.ToInt32(core.SendRequest(PluginRequests.InstanceId, 0));
            double milliseconds = (Stopwatch.GetTimestamp() - start) * 1000.0 / Stopwatch.Frequency;

            if (!connected || server == null || sessionInstanceId != instanceId)
            {
                log.ErrorFormat("{0} (instance {1}, session instance {2})", Text.GetString(ResID.NPERR_CONNECTIOIN_FAILED), instanceId, sessionInstanceId);
                return ExitCode.ConnectFailed;
            }
            log.InfoFormat("Connection test of instance {0}: connected to {1}:{2}, {3:F2} ms", instanceId, server.Host, server.Port, milliseconds);
            return ExitCode.Ok;
        }
    }
}
