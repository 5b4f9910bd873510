using System.IO;
using LorviTix.Frameworks;
using SeldeNex.App.AppData;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Settings > Find device > Set up a new device: the simulated inverter over BLE (stubs/Plugin.BLE),
    /// the phone's Wi-Fi and the cloud stand-in. The inverter sees HomeWiFi (password sunshine42),
    /// and so does the phone.
    /// </summary>
    public class BleOnboardingTests : AppTest
    {
        // The cloud stand-in's installer account (stubs/Cloud/seed.json).
        private const string Installer = "installer@lorvitix.test";
        private const string InstallerPassword = "Installer#1";

        /// <summary>
        /// An installer's phone that knows the device stand-in and whose saved login has expired.
        /// </summary>
        private void StartAsInstallerWithExpiredLogin()
        {
            SaveConfigWithDevice(config =>
            {
                config.HasLoggedIn = true;
                config.TypeOfUser = ConfigData.UserTypes.INSTALLER;
                config.CloudUsername = Installer;
                config.WebAPIToken = "expired";
            });
            Start();
        }

        /// <summary>
        /// From the settings tab to the inverter's Wi-Fi list, then the password dialog for HomeWiFi.
        /// </summary>
        private void SendWifiPassword(string password)
        {
            Run("tab 3");
            Run("tap btn_setting_target_ap_setup");
            WaitFor("Set up a new device");
            Run("tap \"Set up a new device\"");
            string scan = WaitFor("\"Scan again\"");
            Assert.Contains("text1 TextView \"RB000123\"", scan);
            Assert.Contains("text1 TextView \"Quanotia_0001\"", WaitFor("Quanotia_0001"));
            Run("tap \"RB000123\"");
            string networks = WaitFor("Neighbour-5G");
            Assert.Contains("Device RB000123 Version: 1.5.20.0", networks);
            Run("tap \"HomeWiFi\"");
            Run("dialog-type 1 " + password);
            Run("dialog \"Yes\"");
            WaitFor("== WifiConnectedActivity");
            // The key fetch finds the login expired and asks for the password again.
            Assert.Contains("Session expired login to continue.", WaitFor("dialog \"Login\""));
            Run("dialog-type 2 " + InstallerPassword);
            Run("dialog \"Continue\"");
        }

        [Fact]
        public void NewInverterJoinsTheNetworkAndTheAppConnectsToIt()
        {
            StartAsInstallerWithExpiredLogin();
            SendWifiPassword("sunshine42");

            string screen = WaitFor("network.✅");
            Assert.Contains("Getting the device key", screen);
            Assert.Contains("Joining the Wi-Fi network✅", screen);
            Assert.DoesNotContain("(disabled)", screen);
            Assert.Equal(DeviceIP, ConfigData.Instance.ServerIP);
            Assert.Equal("RB000123", ConfigData.Instance.WebAPISyncSN);

            // An installer whose inverter reached the cloud goes on to the installer settings,
            // read from the device stand-in.
            Run("tap continueButton");
            WaitFor("== SettingInstallerSettingCountry");
        }

        [Fact]
        public void WrongWifiPasswordLeavesThePhoneOffTheNetwork()
        {
            StartAsInstallerWithExpiredLogin();
            SendWifiPassword("wrongpass1");

            string screen = WaitFor("Please connect to HomeWiFi manually using android system settings.");
            Assert.Contains("continueButton Button \"Continue\" (disabled)", screen);
            Assert.DoesNotContain("Joining the Wi-Fi network✅", screen);
        }

        public override void Dispose()
        {
            // The phone goes back on its home network for the tests after this one.
            WifiHandler.ConnectToWifi(App.CurrentActivity, "HomeWiFi", "sunshine42").Wait();
            base.Dispose();
        }
    }
}
