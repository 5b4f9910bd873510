/*
 * Checks the status tab's tiles, the dashboard's connection icons, a reported firmware-update
 * failure and the version screen. The constructor sets up a device that gives a status every 22
 * seconds, with one PV string, in a time zone where it is about noon. Most tests save a config
 * with the device, start, and wait for a kW figure before tapping. Shows looks for an element id
 * at the start of an indented screen line, which the cloud test uses to check the icons.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Device;
using Mobile.Services.Identity;
using SeldeNex.App.AppData;
using SeldeNex.Enums;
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
            // State of charge is shown as a number followed by a % row.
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
            // Passes once the screen differs from the first one read.
            WaitUntil(screen => screen != first, "the load screen did not refresh");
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
            // An API token for the owner account is fetched before the start, so the saved config
            // is already logged in and prefers the cloud.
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

            WaitFor("Connected by the cloud");
            // The cloud_access icon must appear, and with it the Wi-Fi icon shows not connected.
            string screen = WaitUntil(shown => Shows(shown, "cloud_access"), "no cloud access shown");
            Assert.True(Shows(screen, "wifi_not_connected"));
            // The cloud's status of the device has its power flows.
            WaitFor("kW\"");
        }

        [Fact]
        public void FirmwareUpdateShowsProgressThenTheFailureAndTheDashboardGoesOn()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            // "update fail" makes the device report an update that fails; the app shows 0 %
            // progress, then the failure dialog, which OK closes.
            Device.State.RunCommand("update fail");
            WaitFor("Progress: 0 %");
            WaitFor("The firmware update failed.");
            Assert.DoesNotContain("The firmware update failed.", Run("dialog \"OK\""));

            // The status polling, paused for the update, runs again until the device is idle, and
            // the dashboard starts no second update from a status read before the pause.
            string screen = WaitUntil(_ => ReadyStatus(status => status?.Inverter?.updateStatus) == SystemStatusEnums.UpdateStatus.NotUpdating, "the device's idle status did not come");
            // No dialog line may remain, so no second update prompt opened.
            Assert.DoesNotContain("\ndialog", screen);
        }

        [Fact]
        public void DashboardDrawsASingleStringSolarArray()
        {
            SaveConfigWithDevice();
            Start();

            // With the single string at about noon, the panel-to-inverter line is drawn active
            // next to its arrow.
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
            // The device reports serial RB000123 and firmware 13015.
            Assert.Contains("Firmware version: 13015", screen);
            Assert.Contains("== MainActivity", Run("back"));
        }

        // The cloud stand-in's owner account (stubs/Cloud/seed.json).
        private const string CloudTest_Owner = "owner@lorvitix.test";
        private const string CloudTest_OwnerPassword = "Owner#1";

        private static bool Shows(string screen, string id)
        {
            // Multiline ^ with one or more spaces, then the id and a space, matches an indented
            // element line, so the id inside other text or inside a longer id does not match.
            return Regex.IsMatch(screen, $"^ +{id} ", RegexOptions.Multiline);
        }

        /// <summary>
        /// A time zone where it is about noon now, so the device's solar array generates.
        /// </summary>
        private static string NoonZone()
        {
            // Etc/GMT zones have inverted signs: at 09 UTC the offset is 3 and Etc/GMT-3 is UTC+3,
            // local noon; at 15 UTC the offset is -3 and Etc/GMT+3 is UTC-3.
            int offset = 12 - DateTime.UtcNow.Hour;
            return offset >= 0 ? $"Etc/GMT-{offset}" : $"Etc/GMT+{-offset}";
        }
    }
}
