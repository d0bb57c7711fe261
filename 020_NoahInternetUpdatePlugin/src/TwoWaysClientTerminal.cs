/*
 * Connects to a remote object over .NET Remoting TCP. Connect registers a TCP channel with both
 * client and server formatter sinks, then returns a proxy for the object's URL. Disconnect
 * unregisters that same channel. The server sink lets the remote side call back into objects
 * passed from here.
 */
using System;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;

namespace NoahInternetUpdatePlugin
{
    public class TwoWaysClientTerminal
    {
        private TcpChannel m_Channel;

        // connect
        public T Connect<T>(string serverName,
                            int port,
                            string distributedObjectName,
                            string tcpChannelName)
        {
            // create client channel side
            m_Channel = CreateTcpChannel(tcpChannelName);
            // register tcp client channel
            ChannelServices.RegisterChannel(m_Channel, false);

            string url = string.Format("tcp://{0}:{1}/{2}", serverName, port, distributedObjectName);

            return (T)Activator.GetObject(typeof(T), url);
        }

        private TcpChannel CreateTcpChannel(string tcpChannelName)
        {
            #region Create Binary Formatter Sink Provider

            var serverProv = new BinaryServerFormatterSinkProvider();
            serverProv.TypeFilterLevel = TypeFilterLevel.Low;

            var clientProv = new BinaryClientFormatterSinkProvider();


            #endregion

            var propertiesCli = new System.Collections.Hashtable();
            propertiesCli["name"] = tcpChannelName;
            // Port 0 lets the system pick a free port for the channel's server side, which
            // receives calls back from the remote end.
            propertiesCli["port"] = 0;

            return new TcpChannel(propertiesCli, clientProv, serverProv);
        }


        // disconnect
        public void Disconnect()
        {
            //unregistering channel

            if (m_Channel != null)
                ChannelServices.UnregisterChannel(m_Channel);
        }
    }
}
