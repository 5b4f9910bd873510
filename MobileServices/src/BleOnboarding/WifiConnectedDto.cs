/*
 * Plain data holder that groups a BLE device, a Wi-Fi SSID and password, inverter metadata and a
 * start time.
 */
using System;

namespace Mobile.Services.BleOnboarding
{
    public class WifiConnectedDto
    {
        public BleAdvertisementDto ConnectedDevice { get; set; }
        public string Ssid { get; set; }
        public string Password { get; set; }
        public InverterMetadata InverterMetadata { get; set; }
        public DateTime StartTime { get; set; }
    }
}
