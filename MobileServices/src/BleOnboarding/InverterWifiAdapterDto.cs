/*
 * Plain data holder with one settable Ssid string and no logic.
 */
namespace Mobile.Services.BleOnboarding
{
    public class InverterWifiAdapterDto
    {
        public string Ssid { get; set; }
    }
}
