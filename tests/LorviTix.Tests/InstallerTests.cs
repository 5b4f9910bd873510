/*
 * Drives the installer settings pages (country, battery, advanced, summary) after an installer
 * login, and checks both the summary text and what the device then reports through
 * Device.State.Answer. WaitForStatus runs before the settings open, because their relay names come
 * from the device's status. One test edits every page over the LAN, applies and reopens the pages
 * to see the values read back. Another goes through the cloud and checks the battery defaults the
 * app fills in, and the last round-trips a firmware-update setting through JSON.
 */
using SeldeNex;
using SeldeNex.App.Setting;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Settings > Installer settings: country, battery, advanced and summary pages, applied to the
    /// device over the LAN or to the cloud.
    /// </summary>
    public class InstallerTests : AppTest
    {
        // The cloud stand-in's installer account (stubs/Cloud/seed.json).
        private const string Installer = "installer@lorvitix.test";
        private const string InstallerPassword = "Installer#1";

        private InstallerSettings ReadDevice()
        {
            // Asks the device object directly with REQUEST_INSTALLER_SETTING, so the asserts see
            // what the device holds rather than what the app shows.
            return Device.State.Answer(new SocketConnectionMessage() { CMD = SocketConnectionCMD.REQUEST_INSTALLER_SETTING, PINInfo = new PINInfo() { SetPINLater = true } }).InstallerSetting;
        }

        private void LogIn()
        {
            Run("type UserNameValue " + Installer);
            Run("type PasswordValue " + InstallerPassword);
            Run("tap NextButton");
            WaitFor("You are logged in.");
            Run("dialog \"OK\"");
        }

        /// <summary>
        /// Lets the app run until it holds a status of the device with its relays, which the
        /// installer settings take their relay names from.
        /// </summary>
        private void WaitForStatus()
        {
            WaitUntil(_ => ReadyStatus(status => status?.Relays != null), "no status of the device arrived");
        }

        private string OpenInstallerSettings()
        {
            Run("tab 3");
            Run("tap btn_setting_installer_setup");
            // Returns the first page's screen once the loading text is gone.
            return WaitWithout("Loading the installer settings");
        }

        [Fact]
        public void SettingsEditedOnEachPageAreAppliedToTheDeviceAndReadBack()
        {
            SaveConfigWithDevice();
            Start();
            // Before the installer logs in, Settings shows no installer-settings button.
            Assert.DoesNotContain("btn_setting_installer_setup", Run("tab 3"));
            Run("tap btn_setting_account_setup");
            LogIn();
            WaitForStatus();

            // The device starts with Australia as its country.
            Assert.Contains("spinner_installer_country Spinner \"Australia\"", OpenInstallerSettings());
            // The spinner's first selection event asks nothing (it may be the one from laying out).
            if (Run("select spinner_installer_country \"New_Zealand\"").Contains("Continue?"))
            {
                Run("dialog \"OK\"");
            }

            string screen = Run("tap \"Next\"");
            Assert.Contains("spinner_setting_battery_manufacturer Spinner \"LG\"", screen);
            Assert.Contains("spinner_setting_battery_model Spinner \"LG_RESU_10\"", screen);
            Assert.Contains("setting_battery_chargemaxcurrent EditText \"119\"", screen);
            // The device's BMS allows 119 A; the app holds an LG battery to 85 A.
            Assert.Contains("must not be more than 85 A", Run("tap \"Next\""));
            // Confirm closes the warning; the charge current is then lowered to 80 A and the
            // discharge current set to 90 A.
            Run("dialog \"Confirm\"");
            Run("type setting_battery_chargemaxcurrent 80");
            Run("type setting_battery_dischargemaxcurrent 90");

            Assert.Contains("== SettingInstallerSettingAdvanced", Run("tap \"Next\""));
            // Each advanced control is changed so that the read-back below can check every field:
            // export limit 3000, backup off, off-grid charging from 25 %, lagging power factor
            // 0.95, fan on, DRED, mobile network, and relay 4 named Spa heater.
            Run("check toggle_and_edittext_limit_export_power on");
            Run("type edittext_limit_export_power 3000");
            Run("check toggle_backup off");
            Run("check toggle_off_grid_charge on");
            Run("type edittext_off_grid_charge_min_soc 25");
            Run("select spinner_power_factor \"Lagging\"");
            Run("type edittext_power_factor 0.95");
            Run("select spinner_battery_fan \"On\"");
            Run("check toggle_dred on");
            Run("check toggle_mobile_network_setup on");
            Run("check toggle_relay_four on");
            Run("type et_relay_four Spa heater");

            screen = Run("tap \"Next\"");
            Assert.Contains("== SettingInstallerSettingSummary", screen);
            // The summary shows labels and values as adjacent rows; the LG model gives 189 Ah,
            // lagging 0.95 appears as -0.95, and the mobile network appears as Telstra.
            foreach (var row in new[] { "\"New_Zealand\"", "\"Manufacturer:\"\n    - TextView \"LG\"", "\"Capacity:\"\n    - TextView \"189 Ah\"", "\"80 A\"", "\"90 A\"",
                                        "\"Export power limit value:\"\n    - TextView \"3000\"", "\"Backup:\"\n    - TextView \"No\"", "\"-0.95\"", "\"Battery fan:\"\n    - TextView \"On\"",
                                        "\"DRED:\"\n    - TextView \"Yes\"", "\"Telstra\"", "\"Spa heater\"" })
            {
                Assert.Contains(row, screen);
            }
            Run("tap \"Apply\"");
            WaitFor("The installer settings were applied.");

            // The device now holds each value, with -0.95 for the lagging power factor,
            // telstra.internet as the mobile profile, all four relays connected and relay 4
            // renamed.
            var setting = ReadDevice();
            Assert.Equal(SeldeNex.Enums.SystemStatusEnums.Country.New_Zealand, setting.SafetyCountry);
            Assert.Equal(80.0, setting.ChargeCurrentOverride);
            Assert.Equal(90.0, setting.DischargeCurrentOverride);
            Assert.True(setting.IsLimitExportPower);
            Assert.Equal(3000, setting.LimitExportPower);
            Assert.False(setting.BackupOn);
            Assert.True(setting.OffGridCharge);
            Assert.Equal(25, setting.MinimumSoCOffGrid);
            Assert.Equal(-0.95, setting.PowerFactor);
            Assert.Equal(FanMode.On, setting.fanMode);
            Assert.True(setting.DredSubscribed);
            Assert.Equal("telstra.internet", setting.MobileNetworkProviderProfile);
            Assert.Equal(new[] { true, true, true, true }, setting.RelayConnections);
            Assert.Equal("Spa heater", setting.RelayNames[3]);

            Run("dialog \"OK\"");
            // Reopened after OK, each page shows the applied values: country, charge current,
            // export limit, power factor and relay 4 checked.
            Assert.Contains("spinner_installer_country Spinner \"New_Zealand\"", OpenInstallerSettings());
            Assert.Contains("setting_battery_chargemaxcurrent EditText \"80\"", Run("tap \"Next\""));
            screen = Run("tap \"Next\"");
            Assert.Contains("edittext_limit_export_power EditText \"3000\"", screen);
            Assert.Contains("spinner_power_factor Spinner \"Lagging\"", screen);
            Assert.Contains("toggle_relay_four Switch \"Relay 4\" [x]", screen);
        }

        [Fact]
        public void ThroughTheCloudTheBatteryDefaultsAreAppliedAndReadBack()
        {
            // The app is not to ask for the login by itself: the user logs in from the settings.
            SaveConfigWithDevice(config => { config.PreferCloudConnection = true; config.NeedToAskLogin = false; });
            Start();
            Run("tab 3");
            Assert.Contains("== SettingAccountSetup", Run("tap btn_setting_account_setup"));
            LogIn();
            WaitForStatus();

            // The cloud path opens on the country page as well.
            Assert.Contains("== SettingInstallerSettingCountry", OpenInstallerSettings());
            Run("tap \"Next\"");
            // An LG M48 battery is sized by its module count.
            Run("select spinner_setting_battery_manufacturer \"LG\"");
            Run("select spinner_setting_battery_model \"LG_M48063P3S\"");
            // Typing 2 modules for the M48 model sets the capacity field to 126.
            Assert.Contains("setting_battery_capacity EditText \"126\"", Run("type setting_battery_capacity_text 2"));
            // Switching the manufacturer to PylonTech resets the model to Pylon_US2000A and fills
            // its 54 charge maximum and 40 discharge minimum voltages.
            string screen = Run("select spinner_setting_battery_manufacturer \"PylonTech\"");
            Assert.Contains("spinner_setting_battery_model Spinner \"Pylon_US2000A\"", screen);
            Assert.Contains("setting_battery_chargemaxvoltage EditText \"54\"", screen);
            Assert.Contains("setting_battery_dischargeminvoltage EditText \"40\"", screen);
            // Capacity 150 and charge current 60 override the model's defaults, and the reopened
            // battery page must show these overrides rather than the defaults.
            Run("type setting_battery_capacity 150");
            Run("type setting_battery_chargemaxcurrent 60");
            Run("tap \"Next\"");
            Run("check toggle_shadow_scan on");
            Assert.Contains("\"Pylon_US2000A\"", Run("tap \"Next\""));
            Run("tap \"Apply\"");
            WaitFor("The installer settings were applied.");
            Run("dialog \"OK\"");

            OpenInstallerSettings();
            screen = Run("tap \"Next\"");
            Assert.Contains("spinner_setting_battery_manufacturer Spinner \"PylonTech\"", screen);
            Assert.Contains("setting_battery_capacity EditText \"150\"", screen);
            Assert.Contains("setting_battery_chargemaxcurrent EditText \"60\"", screen);
            Assert.Contains("toggle_shadow_scan Switch \"Shadow scan\" [x]", Run("tap \"Next\""));
        }

        [Fact]
        public void AFreshSettingIsWrittenAndReadBack()
        {
            // The setting is serialised with its own SerializeToJson and parsed with
            // Newtonsoft.Json; the update flag and the four relay names must both survive.
            string json = HardwareSettings.GetFirmwareUpdateInstallerSetting().SerializeToJson();

            var setting = Newtonsoft.Json.JsonConvert.DeserializeObject<HardwareSettings>(json);

            Assert.True(setting.UpdateFirmware);
            Assert.Equal(4, setting.RelayNames.Length);
        }
    }
}
