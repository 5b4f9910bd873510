/*
 * Holds a device's serial number, IP address and port as strings.
 */
namespace SeldeNex.App.AppData
{
    public class DeviceHistoryInfo
    {
        public string SerialNumber { get; set; }

        public string IPAddress { get; set; }

        public string Port { get; set; }
    }
}
