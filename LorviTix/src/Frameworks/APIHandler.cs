using SeldeNex;
using SeldeNex.App.Framework.Network;
using SeldeNex.SocketConnections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorviTix.Frameworks
{
    /// <summary>
    /// Asks a device on its hotspot who it is and how it is.
    /// </summary>
    public class APIHandler
    {
        public static APIHandler Instance { get; } = new APIHandler();

        /// <summary>
        /// The phones the device knows; null while it has not told. The socket protocol carries
        /// no such list, so a device reached over it leaves this null.
        /// </summary>
        public List<string> CurrentUsers { get; private set; }

        public SystemStatus DeviceInfo { get; private set; }

        /// <summary>
        /// True when a device answers at the address with its serial number.
        /// </summary>
        public Task<bool> GetGetCurrentUser(string ip, int port, string device_id)
        {
            return Task.Run(() =>
            {
                var reply = SocketConnectionHandler.ConnectToSocket(ip, port, new SocketConnectionMessage() { CMD = SocketConnectionCMD.RequestSerialNumber });
                return reply.CMD != SocketConnectionCMD.NotValid;
            });
        }

        public Task<bool> GetSystemInfo(string ip, int port, string device_id)
        {
            return Task.Run(() =>
            {
                var reply = SocketConnectionHandler.ConnectToSocket(ip, port, new SocketConnectionMessage() { CMD = SocketConnectionCMD.GetSystemInfo_Req });
                DeviceInfo = reply.CMD != SocketConnectionCMD.NotValid ? reply.SystemStatus : null;
                return DeviceInfo != null;
            });
        }
    }
}
