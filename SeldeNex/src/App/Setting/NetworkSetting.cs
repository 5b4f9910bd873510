/*
 * Plain settings for IoT connection setup and mobile-network use, with no logic.
 */
namespace SeldeNex.App.Setting
{
    public class NetworkSetting
    {
        public bool IoTConnectionSetup { get; set; }
        public string IoTConnectionString { get; set; }
        // Parameters for networking.
        public bool EnableMobileNetwork { get; set; }
        public string MobileNetworkProviderProfile { get; set; }
    }
}
