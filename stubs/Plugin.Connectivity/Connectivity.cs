// Stand-in for Xam.Plugin.Connectivity, which can't be had here: the phone's connection is read
// from this machine's network interfaces.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public enum ConnectionType { Cellular, WiFi, Desktop, Wimax, Other, Bluetooth }

    public interface IConnectivity
    {
        bool IsConnected { get; }
        IEnumerable<ConnectionType> ConnectionTypes { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new Connectivity();

        private class Connectivity : IConnectivity
        {
            private static IEnumerable<NetworkInterface> Up => NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);

            public bool IsConnected => Up.Any();

            // A phone's LAN is its Wi-Fi.
            public IEnumerable<ConnectionType> ConnectionTypes => Up.Select(n => ConnectionType.WiFi).Distinct();
        }
    }
}
