/*
 * Drives Settings > Network settings and the IoT device names screen, checking the device's side
 * through Device.State. AskDevice sends a message straight to the device object with SetPINLater
 * set, so a test can change the device before Start and read afterwards what the app applied. The
 * tests cover turning the cloud connection on, which needs a login first and ends with the device
 * holding an IoT connection string; applying while the device is gone; and renaming an IoT device.
 */
using SeldeNex;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Settings > Network settings (the device's cloud connection and Wi-Fi) and the IoT device
    /// names, reached from an IoT load on the device tab.
    /// </summary>
    public class NetworkSettingTests : AppTest
    {
        private SocketConnectionMessage AskDevice(SocketConnectionCMD cmd, InstallerSettings setting = null)
        {
            return Device.State.Answer(new SocketConnectionMessage() { CMD = cmd, InstallerSetting = setting, PINInfo = new PINInfo() { SetPINLater = true } });
        }

        // The cloud stand-in's installer account (stubs/Cloud/seed.json).
        private const string Installer = "installer@lorvitix.test";
        private const string InstallerPassword = "Installer#1";

        private void OpenNetworkSettings()
        {
            Run("tab 3");
            Run("tap btn_setting_network_setup");
            WaitWithout("dialog \"Loading\"");
        }

        private void LogIn()
        {
            Run("type UserNameValue " + Installer);
            Run("type PasswordValue " + InstallerPassword);
            Run("tap NextButton");
            WaitFor("You are logged in.");
            Run("dialog \"OK\"");
        }

        [Fact]
        public void TurningTheCloudConnectionOnSendsTheHubKeyToTheDevice()
        {
            // The device's cloud connection is turned off before the app starts, so the switch
            // first reads unchecked.
            var setting = AskDevice(SocketConnectionCMD.REQUEST_INSTALLER_SETTING).InstallerSetting;
            setting.IoTConnectionSetup = false;
            AskDevice(SocketConnectionCMD.ApplyInstallerSettingCommand, setting);
            SaveConfigWithDevice();
            Start();

            OpenNetworkSettings();
            Assert.Contains("\"Cloud connection\" [ ]", Run("screen"));
            Run("check switch_connection_enable on");
            // Without a login, Next refuses, and OK leads to the account page.
            Assert.Contains("You are not logged in.", Run("tap \"Next\""));
            Assert.Contains("== SettingAccountSetup", Run("dialog \"OK\""));
            LogIn();

            OpenNetworkSettings();
            Run("check switch_connection_enable on");
            Run("tap \"Next\"");
            WaitFor("The setting was applied.");
            Assert.True(AskDevice(SocketConnectionCMD.REQUEST_INSTALLER_SETTING).InstallerSetting.IoTConnectionSetup);
            // The device now holds the connection string the app sent for RB000123.
            Assert.Equal("HostName=lorvitix-hub.azure-devices.test;DeviceId=RB000123;SharedAccessKey=c3SzcyBplV6ub9C2TX0rXCNTCAYvNWGn", Device.State.IoTConnectionString);
            Run("dialog \"OK\"");

            OpenNetworkSettings();
            Assert.Contains("\"Cloud connection\" [x]", Run("screen"));
            // With the cloud connection on, the SSID button opens the Wi-Fi connect screen, which
            // lists HomeWiFi.
            Assert.Contains("== SettingFindDeviceWiFiConnect", Run("tap button_ssid_setting"));
            WaitFor("HomeWiFi");
        }

        [Fact]
        public void ApplyingWithTheDeviceGoneSaysItCannotBeReached()
        {
            SaveConfigWithDevice();
            Start();
            Run("tab 3");
            Run("tap btn_setting_account_setup");
            LogIn();
            OpenNetworkSettings();

            // Disposing the device after the screen has loaded makes the apply fail; the screen
            // must show the error with no "Processing" left and no crash line.
            Device.Dispose();
            Run("check switch_connection_enable off");
            Run("tap \"Next\"");
            string screen = WaitFor("The device could not be reached.");
            Assert.DoesNotContain("Processing", screen);
            Assert.DoesNotContain("crash:", screen);
        }

        [Fact]
        public void AnIoTDeviceGetsANewName()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");
            Run("tab 1");
            WaitForReachable("Washing machine (Auto)");
            Run("tap \"Washing machine (Auto)\"");
            Run("tap \"IoT device names\"");
            WaitFor("edittext_iot_setup_name EditText \"Washing machine\"");
            // For IoT id 1 an empty name is refused before Garden pump is saved.
            Run("select spinner_iot_setup_id 1");
            Run("type edittext_iot_setup_name ");
            Assert.Contains("The name could not be saved.", Run("tap button_iot_setup_save"));
            Run("dialog \"OK\"");
            Run("type edittext_iot_setup_name Garden pump");
            Run("tap button_iot_setup_save");
            WaitFor("Saved.");
            Run("dialog \"OK\"");

            Run("tab 1");
            WaitForReachable("Washing machine (Auto)");
            Run("tap \"Washing machine (Auto)\"");
            Run("tap \"IoT device names\"");
            WaitFor("edittext_iot_setup_name EditText \"Washing machine\"");
            // Reopened, the first name shown is still Washing machine, while selecting id 1 shows
            // the saved Garden pump.
            Assert.Contains("edittext_iot_setup_name EditText \"Garden pump\"", Run("select spinner_iot_setup_id 1"));
        }
    }
}
