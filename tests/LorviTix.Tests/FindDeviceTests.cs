/*
 * Drives the app through Settings > Find device by text commands, and checks the screen text it
 * returns, the saved config file and ConfigData.Instance after a restart. SaveConfigWithoutDevice
 * writes a config with no current device before Start, so each test begins unconnected and must
 * reach a device through the find screens. Restart clears the in-memory config, so only what the
 * app wrote to config.rbt is read back. The tests cover a pick from history, a LAN scan, a cloud
 * search after an installer login, joining a device hotspot, and sending Wi-Fi details to the
 * device.
 */
using System;
using System.IO;
using LorviTix.Frameworks;
using SeldeNex.App.AppData;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Settings > Find device: each way of reaching a device, from the app's start, against the
    /// device stand-in on lan0 and the cloud stand-in.
    /// </summary>
    public class FindDeviceTests : AppTest
    {
        // An account of the cloud stand-in (stubs/Cloud/seed.json) that holds RB000123 and RB000456.
        private const string Installer = "installer@lorvitix.test";
        private const string InstallerPassword = "Installer#1";


        /// <summary>
        /// A phone that used the app before but has no current device; the history holds the
        /// device stand-in and a device that no longer answers.
        /// </summary>
        private void SaveConfigWithoutDevice(bool with_history)
        {
            // Starts from SaveConfigWithDevice's config and overrides the fields that would
            // connect the app at start: the server IP goes back to the default, the serial is
            // cleared and the connection type is Disconnect.
            SaveConfigWithDevice(config =>
            {
                config.ServerIP = ConfigData.s_default_server_ip;
                config.WebAPISyncSN = string.Empty;
                config.DeviceConnectionType = DeviceConnectionType.Disconnect;
                // Turned off so no login prompt stands between the start and the settings tab, as
                // in the other tests that log in from the settings.
                config.NeedToAskLogin = false;
                if (with_history)
                {
                    // RB000999 shares the device's IP but has port 18084, and the history test
                    // expects it to be left off the find screen; the second entry carries the
                    // device's own serial and port.
                    config.ConnectedDeviceHistoryList.Add(new DeviceHistoryInfo() { SerialNumber = "RB000999", IPAddress = DeviceIP, Port = "18084" });
                    config.ConnectedDeviceHistoryList.Add(new DeviceHistoryInfo() { SerialNumber = Device.Settings.SerialNumber, IPAddress = DeviceIP, Port = Device.Settings.Port.ToString() });
                }
            });
        }

        /// <summary>
        /// Opens Settings (tab 3), then the find-device screen, and returns its text once "Find an
        /// existing device" shows, so callers can assert on the history entries listed there.
        /// </summary>
        private string OpenFindDevice()
        {
            Run("tab 3");
            Run("tap btn_setting_target_ap_setup");
            return WaitFor("Find an existing device");
        }

        /// <summary>
        /// Reads what the app persisted, as opposed to what it holds in memory, from config.rbt
        /// under HomeDocuments.
        /// </summary>
        private string SavedConfig()
        {
            return File.ReadAllText(Path.Combine(HomeDocuments, "config.rbt"));
        }

        /// <summary>
        /// Starts the app again: the config in memory is dropped, so only the saved file counts.
        /// </summary>
        private string Restart()
        {
            ConfigData.DeserializeFromJson("{}");
            // Returns the first screen after the start, which the history test checks for the
            // Wi-Fi connection label.
            return Start();
        }

        [Fact]
        public void HistoryPickShowsTheDeviceAndSurvivesRestart()
        {
            SaveConfigWithoutDevice(with_history: true);
            Start();
            string screen = OpenFindDevice();
            // Only the history entry that matches the device is listed; RB000999 must not be.
            Assert.DoesNotContain("RB000999", screen);
            Run("tap \"RB000123 at 10.77.0.1\"");
            // Confirming the pick returns to MainActivity; the "Later" dialog that follows is
            // dismissed before the dashboard shows a kW figure and the Wi-Fi label.
            Assert.Contains("== MainActivity", Run("dialog \"OK\""));
            WaitFor("[Later]");
            Run("dialog \"Later\"");
            Assert.Contains("Connected by Wi-Fi", WaitFor("kW\""));

            screen = Restart();
            // After the restart both the connection type and the serial can only have come from
            // config.rbt, so they prove the pick was saved.
            Assert.Equal(DeviceConnectionType.WIFI, ConfigData.Instance.DeviceConnectionType);
            Assert.Equal("RB000123", ConfigData.Instance.WebAPISyncSN);
            Assert.Contains("Connected by Wi-Fi", screen);
        }

        [Fact]
        public void LanScanFindsPicksAndScansAgain()
        {
            SaveConfigWithoutDevice(with_history: false);
            Start();
            OpenFindDevice();
            Run("tap \"Find an existing device\"");
            Run("dialog \"Search the local network\"");
            // The first screen after Yes already reads "Scanning...", and a ping count above zero
            // shows the device received the discovery broadcast.
            Assert.Contains("Scanning...", Run("dialog \"Yes\""));
            WaitFor("RB000123 at 10.77.0.1");
            Assert.True(Device.PingsReceived > 0);

            // Picked while the sweep still runs: leaving the screen stops it.
            Run("tap \"RB000123 at 10.77.0.1\"");
            Assert.Contains("== MainActivity", Run("dialog \"OK\""));
            WaitFor("[Later]");
            Run("dialog \"Later\"");
            Assert.Contains("Connected by Wi-Fi", WaitFor("kW\""));
            // The saved file is parsed into ConfigData to check that the picked device was stored
            // in the history with port 18081.
            var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigData>(SavedConfig());
            Assert.Equal(DeviceConnectionType.WIFI, saved.DeviceConnectionType);
            Assert.Contains(saved.ConnectedDeviceHistoryList, d => d.SerialNumber == "RB000123" && d.IPAddress == DeviceIP && d.Port == "18081");

            // Off the scan screen the discovery broadcaster is stopped.
            int pings = Device.PingsReceived;
            // No new pings during 2.5 s of waiting show that nothing is broadcast once the scan
            // screen is left.
            Run("wait 2500");
            Assert.Equal(pings, Device.PingsReceived);

            OpenFindDevice();
            Run("tap \"Find an existing device\"");
            Run("dialog \"Search the local network\"");
            Run("dialog \"Yes\"");
            // The second scan's screen with "Scan again" no longer reads "Scanning..."; tapping
            // "Scan again" starts a new sweep that finds the device, and back leads to
            // SettingFindDeviceMain.
            Assert.DoesNotContain("Scanning...", WaitFor("Scan again"));
            Assert.Contains("Scanning...", Run("tap \"Scan again\""));
            WaitFor("RB000123 at 10.77.0.1");
            Assert.Contains("== SettingFindDeviceMain", Run("back"));
        }

        [Fact]
        public void CloudPickUsesTheCloudAndSurvivesRestart()
        {
            SaveConfigWithoutDevice(with_history: false);
            Start();
            Run("tab 3");
            Run("tap btn_setting_account_setup");
            Run("type UserNameValue " + Installer);
            Run("type PasswordValue " + InstallerPassword);
            // The installer account holds both RB000123 and RB000456, which the cloud search
            // lists.
            Run("tap NextButton");
            WaitFor("You are logged in.");
            Run("dialog \"OK\"");
            OpenFindDevice();
            Run("tap \"Find an existing device\"");
            Run("dialog \"Search the cloud\"");

            string screen = WaitFor("Found 2 devices.");
            Assert.Contains("RB000123", screen);
            Run("dialog \"OK\"");
            // RB000456 is picked so that the saved serial differs from the LAN device's RB000123.
            Assert.Contains("Device RB000456 is now selected.", Run("tap \"RB000456\""));
            Assert.Contains("== MainActivity", Run("dialog \"OK\""));
            // Polls until the app holds a status whose inverter serial is RB000456, the device
            // that only the cloud offers.
            WaitUntil(_ => ReadyStatus(status => status?.Inverter?.InverterSN) == "RB000456", "no status of RB000456 from the cloud");

            Restart();
            // After the restart the cloud connection type, the cloud preference and the picked
            // serial must all come from the saved file.
            Assert.Equal(DeviceConnectionType.Cloud, ConfigData.Instance.DeviceConnectionType);
            Assert.True(ConfigData.Instance.PreferCloudConnection);
            Assert.Equal("RB000456", ConfigData.Instance.WebAPISyncSN);
        }

        [Fact]
        public void HotspotJoinNeedsItsPasswordThenScans()
        {
            SaveConfigWithoutDevice(with_history: false);
            Start();
            OpenFindDevice();
            Run("tap \"Find an existing device\"");
            Run("dialog \"Search the local network\"");
            Run("dialog \"Set up Wi-Fi instead\"");
            Assert.Contains("HomeWiFi", WaitFor("Quanotia_0001"));

            // The finally reconnects the phone to HomeWiFi even when an assert fails midway.
            try
            {
                Run("tap \"Quanotia_0001\"");
                // quanotia000 is the wrong password: the join fails and the failure screen must
                // not still show "Connecting".
                Run("dialog-type 1 quanotia000");
                Run("dialog \"OK\"");
                string screen = WaitFor("The phone could not join Quanotia_0001.");
                Assert.DoesNotContain("Connecting", screen);
                Run("dialog \"OK\"");

                Run("tap \"Quanotia_0001\"");
                // With quanotia123 the phone joins, and OK leads straight to the scan screen,
                // which finds the device.
                Run("dialog-type 1 quanotia123");
                Run("dialog \"OK\"");
                WaitFor("The phone joined Quanotia_0001.");
                Assert.Contains("== SettingFindDeviceScanDevice", Run("dialog \"OK\""));
                WaitFor("RB000123 at 10.77.0.1");
            }
            finally
            {
                // The phone's Wi-Fi outlives the app: it goes back to the network the other tests expect.
                WifiHandler.ConnectToWifi(App.CurrentActivity, "HomeWiFi", "sunshine42").Wait();
            }
        }

        [Fact]
        public void DeviceJoinsItsWiFiWithThePassword()
        {
            SaveConfigWithDevice(config => config.NeedToAskLogin = false);
            Start();
            Run("tab 3");
            Run("tap btn_setting_network_setup");
            // Waits for a checked mark on the network screen before opening the SSID list.
            WaitFor("[x]");
            Run("tap button_ssid_setting");
            Assert.Contains("HomeWiFi", WaitFor("Neighbour-5G"));

            Run("tap \"Neighbour-5G\"");
            Run("dialog-type 1 letmein00");
            Run("dialog \"OK\"");
            // letmein00 is refused; the device's own status must still report HomeWiFi, so a
            // failed attempt leaves its Wi-Fi as it was.
            string screen = WaitFor("The device could not join the Wi-Fi network.");
            Assert.DoesNotContain("Sending the Wi-Fi details", screen);
            Run("dialog \"OK\"");
            Assert.Contains("Wi-Fi joined 'HomeWiFi'", Device.State.RunCommand("status"));

            Run("tap \"Neighbour-5G\"");
            Run("dialog-type 1 letmein99");
            Run("dialog \"OK\"");
            // letmein99 succeeds, and the device's status now names Neighbour-5G.
            WaitFor("The device joined the Wi-Fi network.");
            Assert.Contains("Wi-Fi joined 'Neighbour-5G'", Device.State.RunCommand("status"));
            Assert.Contains("== SettingFindDeviceMain", Run("dialog \"OK\""));
        }
    }
}
