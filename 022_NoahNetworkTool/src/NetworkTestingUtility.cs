/*
 * Runs the network performance test as steps from the given one to Done. Run fetches the host and
 * port of the client core's server, Ping pings that host PingCount times and times the replies,
 * and Done fails if none came or logs their average. server, replies and ticks carry results from
 * one step to the next. reason is passed by reference, so the caller sees Manual when it passed
 * none.
 */
using System;
using System.Diagnostics;
using Privevex.Noah.ClientIF;
using PRIVEVEX.Noah.CommonUtil;
using static log4net.l;

namespace NoahNetworkTool
{
    /// <summary>
    /// The network performance test: pings the server the client core is signed on to and logs
    /// the round trips. It runs from the given step to Done.
    /// </summary>
    internal class NetworkTestingUtility
    {
        /// <summary>
        /// Four tries with a 2000 ms wait each, so the Ping step takes about 8 s at most when no
        /// reply ever comes.
        /// </summary>
        private const int PingCount = 4;
        private const int PingWaitTime = 2000;

        internal ExitCode StartTest(ref NetPerfReason? reason, NetTestStepNumber step, long frequency, int instanceId)
        {
            // A test started without a reason is a manual one; a frequency of 0 means the
            // Stopwatch's own.
            if (reason == null) reason = NetPerfReason.Manual;
            if (frequency == 0) frequency = Stopwatch.Frequency;

            NetworkConnectionInformation server = null;
            int replies = 0;
            long ticks = 0;
            // The step parameter itself is the loop variable; each step from the starting one runs
            // once, in enum order.
            for (; step <= NetTestStepNumber.Done; step++)
            {
                switch (step)
                {
                    case NetTestStepNumber.Run:
                        server = IoC.GetCore().SendRequest(PluginRequests.NetConnInfo, null) as NetworkConnectionInformation;
                        if (server == null)
                        {
                            log.Error(Text.GetString(ResID.NPERR_CONNECTIOIN_FAILED));
                            return ExitCode.ConnectFailed;
                        }
                        log.InfoFormat("Network test ({0}) of instance {1} to {2}:{3}", reason, instanceId, server.Host, server.Port);
                        break;
                    case NetTestStepNumber.Ping:
                        PingHost pingHost = new PingHost();
                        for (int i = 0; i < PingCount; i++)
                        {
                            long start = Stopwatch.GetTimestamp();
                            try
                            {
                                // A ping without a reply is skipped and not timed, so only replies
                                // add to ticks and replies; an exception ends the test at once
                                // with PingFailed.
                                if (!pingHost.ping(server.Host, PingWaitTime)) continue;
                            }
                            catch (Exception e)
                            {
                                log.Error(string.Format(Text.GetString(ResID.NPERR_CONNECTION_REFUSED), server.Host, server.Port, e.Message));
                                return ExitCode.PingFailed;
                            }
                            // The time covers the whole ping call and is measured in Stopwatch
                            // ticks.
                            ticks += Stopwatch.GetTimestamp() - start;
                            replies++;
                        }
                        break;
                    case NetTestStepNumber.Done:
                        if (replies == 0)
                        {
                            log.Error(string.Format(Text.GetString(ResID.NPERR_CONNECTION_REFUSED), server.Host, server.Port, "no ping reply"));
                            return ExitCode.PingFailed;
                        }
                        // The average is ticks × 1000 / frequency / replies: 40 000 ticks at a
                        // frequency of 10 000 000 over 4 replies gives 1.0 ms. A frequency other
                        // than the Stopwatch's scales the result.
                        log.InfoFormat("Network test ({0}): {1} of {2} replies from {3}, {4:F1} ms on average", reason, replies, PingCount, server.Host, ticks * 1000.0 / frequency / replies);
                        break;
                }
            }
            return ExitCode.Ok;
        }
    }
}
