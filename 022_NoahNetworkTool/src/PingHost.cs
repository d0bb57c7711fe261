/*
 * Wraps System.Net.NetworkInformation.Ping to report whether a host answers one echo request, and
 * can print the local machine's addresses to the console.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
namespace NoahNetworkTool
{
    class PingHost
    {
        /// <summary>
        /// Resolves the local host name and prints each address on its own line.
        /// </summary>
        public static void DisplayIPAddresses()
        {
            IPAddress[] addresslist = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress theaddress in addresslist)
            {
                Console.WriteLine(theaddress.ToString());
            }
        }

        public bool ping(string host, int PingWaitTime)
        {
            bool ReturnStatus = false;
            Ping pingSender = new Ping();

            // Create a buffer of data to be transmitted.
            string data = "";
            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);
            // Sets TTL 128 with the don't-fragment flag. The payload is empty because it is
            // encoded from an empty string.
            PingOptions packetOptions = new PingOptions(128, true);

            // Send can throw, for example for a host that does not resolve, so
            // NetworkTest.PingTest wraps this call. Only IPStatus.Success gives true; a timeout or
            // any other status gives false.
            PingReply reply = pingSender.Send(host, PingWaitTime, buffer, packetOptions);

            if (reply != null)
            {                
                switch (reply.Status) {
                    case IPStatus.Success :
                        ReturnStatus = true;
                        break;
                    default : 
                        ReturnStatus = false;
                        break;
                }
            }            
            else
                ReturnStatus = false;

            return ReturnStatus;
        }
    }
}
