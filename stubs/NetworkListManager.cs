// Stand-in for Microsoft.WindowsAPICodePack.Net (Windows API Code Pack), which exists only on Windows.
// Only what SPData.cs calls: NetworkListManager.GetNetworks(NetworkConnectivityLevels.All).
// It lists this machine's network interfaces that are up, one Network each.
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Microsoft.WindowsAPICodePack.Net
{
    public enum NetworkConnectivityLevels { Connected = 1, Disconnected = 2, All = 3 }

    public class Network
    {
        public string Name { get; internal set; }
        public bool IsConnected { get; internal set; }
    }

    public static class NetworkListManager
    {
        public static IEnumerable<Network> GetNetworks(NetworkConnectivityLevels level)
        {
            List<Network> list = new List<Network>();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                bool up = ni.OperationalStatus == OperationalStatus.Up;
                if ((up && (level & NetworkConnectivityLevels.Connected) != 0) || (!up && (level & NetworkConnectivityLevels.Disconnected) != 0))
                {
                    list.Add(new Network { Name = ni.Name, IsConnected = up });
                }
            }
            return list;
        }
    }
}
