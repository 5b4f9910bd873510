using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using Device;
using Mobile.Services.Identity;
using SeldeNex.App.AppData;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// The status tab's tiles, the dashboard's connection icons, the firmware update the device
    /// reports, and the version screen.
    /// </summary>
    public class StatusTests : AppTest
    {
        public StatusTests() : base(new DeviceSettings() { UpdateSeconds = 22, PVStrings = 1, TimeZone = NoonZone() })
        {
        }

        [Fact]
        public void EachTileShowsItsPartOfTheStatusAndBackReturns()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            string screen = Run("tap button_urbanbyte");
            Assert.Contains("== StatusBatteryActivity", screen);
            Assert.Matches("\"State of charge\"\\n.*\"[0-9.]+\"\\n.*\"%\"", screen);
            Assert.Contains("== MainActivity", Run("back"));
            Assert.Contains("\"Solar array 1\"", Run("tap button_solararray"));
            Run("back");
            Assert.Contains("\"Day Total Import\"", Run("tap button_grid"));
            Run("back");
            Assert.Contains("\"Inverter Mode\"", Run("tap button_hybrid"));
            Run("back");

            // The load changes with every status the device gives.
            string first = Run("tap button_homeload");
            Assert.Contains("\"Backup load\"", first);
            var clock = Stopwatch.StartNew();
            while (Run("wait 500") == first)
            {
                Assert.True(clock.ElapsedMilliseconds < 12000, "the load screen did not refresh");
            }
            Assert.Contains("== MainActivity", Run("back"));
        }

        [Fact]
        public void NetworkAndCloudTilesShowHowTheDeviceIsReached()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            Run("tap button_local_network");
            WaitFor("Connected to Wi-Fi network: HomeWiFi");
            Run("back");
            Assert.Contains("CloudStatusValue TextView \"Connected\"", Run("tap button_cloud"));
        }

        [Fact]
        public void DashboardShowsACloudConnectionAsSuch()
        {
            string token = new IoTAuthService(new IdentityProvider()).RefreshApiTokenAsync(CloudTest_Owner, CloudTest_OwnerPassword, CancellationToken.None).Result;
            SaveConfigWithDevice(config =>
            {
                config.DeviceConnectionType = DeviceConnectionType.CloudServer;
                config.PreferCloudConnection = true;
                config.HasLoggedIn = true;
                config.CloudUsername = CloudTest_Owner;
                config.WebAPIToken = token;
            });
            Start();

            string screen = WaitFor("Connected by the cloud");
            var clock = Stopwatch.StartNew();
            while (!Shows(screen, "cloud_access"))
            {
                Assert.True(clock.ElapsedMilliseconds < 15000, $"no cloud access shown:\n{screen}");
                screen = Run("wait 200");
            }
            Assert.True(Shows(screen, "wifi_not_connected"));
        }

        [Fact]
        public void FirmwareUpdateShowsProgressThenTheFailureAndTheDashboardGoesOn()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            Device.State.RunCommand("update fail");
            WaitFor("Progress: 0 %");
            // Each SplashActivity of this test process subscribed once, so each shows the outcome.
            string screen = WaitFor("The firmware update failed.", 25000);
            while (screen.Contains("The firmware update failed."))
            {
                screen = Run("dialog \"OK\"");
            }

            // The status polling, paused for the update, runs again: the device is idle after it.
            Run("tap button_hybrid");
            screen = WaitFor("\"Update Status\"\n    - TextView \"Idle\"", 15000);
            Assert.DoesNotContain("Updating firmware", screen);
        }

        [Fact]
        public void DashboardDrawsASingleStringSolarArray()
        {
            SaveConfigWithDevice();
            Start();

            Assert.Contains("line_panel_to_inverter_active", WaitFor("arrow_panel_to_inverter"));
        }

        [Fact]
        public void VersionScreenShowsTheAppAndTheDevice()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            Run("tab 3");
            string screen = Run("tap btn_setting_information");
            Assert.Contains("App version: 1.0(1)", screen);
            Assert.Contains("Serial number: RB000123", screen);
            Assert.Contains("Firmware version: 13015", screen);
            Assert.Contains("== MainActivity", Run("back"));
        }

        // The cloud stand-in's owner account (stubs/Cloud/seed.json).
        private const string CloudTest_Owner = "owner@lorvitix.test";
        private const string CloudTest_OwnerPassword = "Owner#1";

        private static bool Shows(string screen, string id)
        {
            return Regex.IsMatch(screen, $"^ +{id} ", RegexOptions.Multiline);
        }

        /// <summary>
        /// A time zone where it is about noon now, so the device's solar array generates.
        /// </summary>
        private static string NoonZone()
        {
            int offset = 12 - DateTime.UtcNow.Hour;
            return offset >= 0 ? $"Etc/GMT-{offset}" : $"Etc/GMT+{-offset}";
        }
    }
}
