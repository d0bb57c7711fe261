/*
 * Declares a static entry point for serving a MarshalByRefObject over a TCP remoting channel,
 * identified by port, channel name and object URI.
 */
namespace NoahDownLoader
{
    using RemotingTwoWay.ClientApp;
    using RemotingTwoWay.ServerApp;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.ServiceModel;
    using System.ServiceProcess;
    using System.ServiceModel.Description;
    // 描述： 客车村传输系统 传输终端 (服务端)
    // 备注: 文件传送客户端可以访问服务端实例
    public class TwoWaysServerTerminal
    {
        public static void StartListening(int port, string tcpChannelName, MarshalByRefObject remoteObject, string remoteObjectUri)
        { }

        private static TcpChannel CreateTcpChannel(int port, string tcpChannelName)
        {
            // Always returns null, so callers receive no channel object.
            return null;
        }

        public TwoWaysServerTerminal()
        {
        }
    }

}
