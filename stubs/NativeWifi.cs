// Stand-in for the Windows Native Wi-Fi API (wlanapi.dll wrapper), which exists only on Windows.
// Only the members that the programs call. The scan lists the networks named, one SSID a line,
// in the file that the environment variable GIZMO_WIFI_NETWORKS points at (none when unset).
using System;
using System.IO;
using System.Text;

namespace NativeWifi
{
    public class Wlan
    {
        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        public enum WlanInterfaceState { NotReady, Connected, Disconnected }

        public struct WlanAvailableNetwork
        {
            public Dot11Ssid dot11Ssid;
        }
    }

    public class WlanConnectionAttributes
    {
        public Wlan.WlanInterfaceState isState = Wlan.WlanInterfaceState.Disconnected;
        public string profileName = "";
    }

    public class WlanClient
    {
        public class WlanInterface
        {
            // The stand-in's one adapter is never connected to a Wi-Fi network.
            public string InterfaceName { get; } = "wlan0";
            public WlanConnectionAttributes CurrentConnection { get; } = new WlanConnectionAttributes();
            public int RSSI { get; } = 0;

            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(int flags)
            {
                string file = Environment.GetEnvironmentVariable("GIZMO_WIFI_NETWORKS");
                if (string.IsNullOrEmpty(file) || !File.Exists(file))
                    return new Wlan.WlanAvailableNetwork[0];
                var list = new System.Collections.Generic.List<Wlan.WlanAvailableNetwork>();
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.Trim().Length == 0) continue;
                    byte[] ssid = Encoding.ASCII.GetBytes(line.Trim());
                    list.Add(new Wlan.WlanAvailableNetwork { dot11Ssid = new Wlan.Dot11Ssid { SSID = ssid, SSIDLength = (uint)ssid.Length } });
                }
                return list.ToArray();
            }
        }

        public WlanInterface[] Interfaces { get; } = { new WlanInterface() };
    }
}
