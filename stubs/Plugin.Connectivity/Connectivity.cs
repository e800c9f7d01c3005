// Stand-in for Xam.Plugin.Connectivity: the state comes from this machine's network interfaces.
// The machine plays the device, so each interface that is up counts as its WiFi (loopback too,
// since the API stand-in answers there); with none up, or the device taken off the network, there is no connection.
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
        public static IConnectivity Current { get; } = new MachineConnectivity();

        /// <summary>Takes the device off the network while true (a test or the host sets it).</summary>
        public static bool DeviceOffline { get; set; }

        private class MachineConnectivity : IConnectivity
        {
            private static IEnumerable<NetworkInterface> Up =>
                NetworkInterface.GetAllNetworkInterfaces().Where(n => !DeviceOffline && (n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback));

            public bool IsConnected => Up.Any();

            public IEnumerable<ConnectionType> ConnectionTypes => Up.Select(_ => ConnectionType.WiFi).Distinct();
        }
    }
}
