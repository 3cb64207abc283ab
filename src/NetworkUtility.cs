/*
 * Resolves a server host name and prefers an IPv4 address, returning it as text along with its
 * address family.
 */
using System;
using System.Net;
using System.Net.Sockets;

public class NetworkUtility
{
  public static void GetIpAndType(string serverIp, string serverPort, out string newServerIp, out AddressFamily ipType)
  {
    IPAddress[] addresses = Dns.GetHostAddresses(serverIp);
    // With no IPv4 result, the first address of any family is used; an empty result throws at
    // addresses[0].
    IPAddress address = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
    newServerIp = address.ToString();
    ipType = address.AddressFamily;
  }
}
