/*
 * Exposes network queries as static methods, but each one returns a fixed result without touching
 * the network. The availability checks always report true, the address lookups return null, and
 * the interface logging does nothing.
 */
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Web.Script.Serialization;

namespace PRIVEVEX.Noah.CommonUtil
{
  /// <summary>
  /// Some general functions regarding network
  /// </summary>
  public static class Network
  {
    private static string EndPointDomainName;
    private static string IPEndPointDomainName;
    public const int NO_ERROR = 0;
    /// <summary>
    /// GetBestInterface from iphlpapi.dll reports, through BestIfIndex, the index of the interface
    /// used to reach DestAddr, and NO_ERROR (0) is the success return to compare against.
    /// </summary>
    [DllImport("iphlpapi.dll", SetLastError = true)]
    static extern int GetBestInterface(uint DestAddr, out uint BestIfIndex);


    /// <summary>
    /// Get IP address and interface index
    /// </summary>
    private static void GetIPaddressesAndIndex(IPInterfaceProperties properties, out string IPv4, out int IPv4Index
      , out string IPv6, out int IPv6Index)
    {
      IPv4 = null;
      IPv4Index = 0;
      IPv6 = null;
      IPv6Index = 0;
    }

    public static void LogNetworkInterfaces()
    {
    }



    private static string GetAddressfromAdapterIndex(uint adapterIndex)
    {
      return null;
    }

    public static string GetIPv4Address(string endpointDomainNameOrIP, bool isDomainName = true)
    {
      return null;
    }

    public static bool IsNetworkAvailable()
    {
      return true;
    }

    public static bool IsNetworkAvailable(long minimumSpeed)
    {
      return true;
    }

  }
}
