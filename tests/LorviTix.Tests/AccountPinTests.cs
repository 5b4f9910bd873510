/*
 * Drives the app through its host with text commands and checks the screen dumps it returns,
 * covering cloud login, logout and skip, password prompts for an expired token, account lockout,
 * and PIN entry, change, switching and cloud reset. Each test first sets the device's PIN or locks
 * an account, then saves a config with SaveConfigWithDevice, then calls Start, so the app starts
 * from the splash with that state in place. The helpers chain screens: OpenPINManagement goes
 * through OpenUserSettings, and Dialog waits for a message before pressing one of its buttons.
 * Results are checked on the screen, in Device.State's status text and in ConfigData.Instance.
 */
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Settings > Account (cloud login, logout, skip), the splash's web API handlers, and the
    /// device's PIN: asked, locked, new, switched on and off, reset through the cloud.
    /// </summary>
    public class AccountPinTests : AppTest
    {
        // The cloud stand-in's accounts (stubs/Cloud/seed.json). Wrong passwords are followed by
        // the right one, which clears the cloud's count; only the tenant account is locked.
        private const string Installer = "installer@lorvitix.test";
        private const string InstallerPassword = "Installer#1";
        private const string Owner = "owner@lorvitix.test";
        private const string OwnerPassword = "Owner#1";
        private const string Tenant = "tenant@lorvitix.test";
        private const string TenantPassword = "Tenant#1";

        /// <summary>
        /// The config of a phone whose user logged in to the cloud before; its token is no longer
        /// valid.
        /// </summary>
        private void SaveConfigWithExpiredLogin(string username)
        {
            // The lambda runs after the base config has the device's address, port and serial
            // number, so these three fields are added on top before the file is written.
            SaveConfigWithDevice(config =>
            {
                config.HasLoggedIn = true;
                config.CloudUsername = username;
                // This string is not a token the cloud issued, so the first web API call fails and
                // the app asks for the password; ExpiredLoginAsksForThePasswordUntilItIsRight
                // later checks that the value was replaced.
                config.WebAPIToken = "expired";
            });
        }

        /// <summary>
        /// Settings > Find device > find an existing device > search the cloud: the list of the
        /// account's devices comes from the web API.
        /// </summary>
        private void SearchTheCloud()
        {
            Run("tab 3");
            Run("tap btn_setting_target_ap_setup");
            WaitFor("Find an existing device");
            Run("tap \"Find an existing device\"");
            // Choosing the cloud search makes the app call the web API for the account's devices,
            // which is where the expired token is met and the password dialog appears.
            Run("dialog \"Search the cloud\"");
        }

        /// <summary>
        /// Locks the tenant account by wrong passwords, as another phone could have.
        /// </summary>
        private static void LockTenant()
        {
            // The call sits in the loop condition, so the body is empty: the loop stops as soon as
            // the cloud answers LOCKOUT, or after three calls. If the account is still locked from
            // an earlier call, the first call returns LOCKOUT and ends the loop.
            for (int i = 0; i < 3 && NetworkConnect.ContactWebAPIForGetNewToken(Tenant, "wrong") != NetworkConnect.WebAPIContactResultType.LOCKOUT; i++)
            {
            }
        }

        /// <summary>
        /// Settings > User settings, once the dashboard shows the device's status.
        /// </summary>
        private void OpenUserSettings()
        {
            // The screen dump quotes each text, so kW followed by a closing quote matches a power
            // reading that ends in kW, which shows that a status was read.
            WaitFor("kW\"");
            Run("tab 3");
            Run("tap btn_setting_user_setup");
            WaitFor("button_PIN");
            // Waiting until the sync message is gone keeps later taps from landing while the
            // schedules are still loading.
            WaitWithout("Syncing schedules");
            // Shown while the status does not yet tell that the device reaches the cloud.
            if (Run("screen").Contains("The phone's Wi-Fi has no internet"))
            {
                Run("dialog \"OK\"");
            }
        }

        private void OpenPINManagement()
        {
            OpenUserSettings();
            // Callers wait for the sw_pin switch afterwards, because the tap returns before the
            // screen has read the device's PIN state.
            Run("tap button_PIN");
        }

        /// <summary>
        /// Types wrong PINs, each into the PIN screen that asks again.
        /// </summary>
        private void TypeWrongPINs(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Run("type settings_password_input 1111");
                // WaitFor returns once the input is empty again, meaning the prompt asked once
                // more. The lock message must not be on that screen yet.
                Assert.DoesNotContain("entered wrongly", WaitFor("settings_password_input EditText \"\""));
            }
        }

        private string Dialog(string text, string button)
        {
            WaitFor(text);
            // Returns the screen after the button press, so a caller can assert what the app shows
            // once the dialog has closed.
            return Run("dialog \"" + button + "\"");
        }

        [Fact]
        public void AccountLogsInShowsTheRolesButtonsLogsOutAndSkips()
        {
            SaveConfigWithDevice();
            Start();
            Run("tab 3");
            Run("tap btn_setting_account_setup");

            // Pressing Next with both fields empty gives the first prompt, before any call to the
            // cloud.
            Run("tap NextButton");
            Dialog("Please enter your username and password.", "OK");
            Run("type UserNameValue " + Installer);
            Run("type PasswordValue wrong");
            Run("tap NextButton");
            Dialog("The password is wrong.", "OK");
            Run("type PasswordValue " + InstallerPassword);
            Run("tap NextButton");
            Dialog("You are logged in.", "OK");

            // The installer account's login adds the installer settings button to the settings
            // tab, and logging out removes it.
            Assert.Contains("btn_setting_installer_setup", Run("tab 3"));
            Assert.Contains("Logged in as " + Installer, Run("tap btn_setting_account_setup"));
            Run("tap NextButton");
            Dialog("You are logged out.", "OK");
            Assert.DoesNotContain("btn_setting_installer_setup", Run("tab 3"));
            Run("tap btn_setting_account_setup");
            // Skipping leaves the account screen for the status tab and keeps the app logged out.
            Assert.Contains("[0 Status]", Run("tap SkipButton"));
            Assert.False(ConfigData.Instance.HasLoggedIn);

            // The next start reads the logout from the saved config.
            Start();
            Assert.DoesNotContain("btn_setting_installer_setup", Run("tab 3"));
            Assert.DoesNotContain("Logged in as", Run("tap btn_setting_account_setup"));
        }

        [Fact]
        public void ExpiredLoginAsksForThePasswordUntilItIsRight()
        {
            SaveConfigWithExpiredLogin(Owner);
            Start();
            SearchTheCloud();

            WaitFor("Please enter the password for\n" + Owner);
            // dialog-type 1 types into the dialog's second field, the password field, because the
            // first field shows the username.
            Run("dialog-type 1 wrong");
            Run("dialog \"OK\"");
            Dialog("The password is wrong.", "OK");
            WaitFor("Please enter the password for\n" + Owner);
            Run("dialog-type 1 " + OwnerPassword);
            Run("dialog \"OK\"");

            Assert.Contains("- Button \"RB000123\"", WaitFor("Found 1 device."));
            // A successful login stores a new token in place of the one saved as expired.
            Assert.NotEqual("expired", ConfigData.Instance.WebAPIToken);
        }

        [Fact]
        public void LockedAccountStopsTheCloudForTheLockout()
        {
            // The account is locked before the app starts, so the app's first login with the right
            // password already meets the lockout.
            LockTenant();
            SaveConfigWithExpiredLogin(Tenant);
            Start();
            SearchTheCloud();

            WaitFor("Please enter the password for\n" + Tenant);
            Run("dialog-type 1 " + TenantPassword);
            Run("dialog \"OK\"");
            Dialog("Too many failed logins. Please try again in", "OK");

            // The call that met the expired token ends instead of asking again while the account
            // is locked.
            Assert.DoesNotContain("Please enter the password", WaitFor("Found 0 device."));
        }

        [Fact]
        public void RightPINLetsTheCommandGoOnAndAWrongOneIsAskedAgain()
        {
            // The device asks for PIN 1234 before the app starts, so the app's first command to it
            // is met by the PIN prompt.
            Device.State.RunCommand("pin 1234");
            SaveConfigWithDevice();
            Start();

            // The first prompt must not carry the wrong-PIN message that follows a failed try.
            Assert.DoesNotContain("Incorrect PIN", WaitFor("Enter your PIN"));
            Run("type settings_password_input 1111");
            WaitFor("Incorrect PIN, please try again.");
            Run("type settings_password_input 1234");

            // The dashboard only shows a reading once the command that was held for the PIN went
            // through.
            Assert.Contains("Connected by Wi-Fi", WaitFor("kW\""));
        }

        [Fact]
        public void TenWrongPINsLockTheApp()
        {
            Device.State.RunCommand("pin 1234");
            SaveConfigWithDevice();
            Start();
            WaitFor("Enter your PIN");

            // The expected message is for 10 wrong PINs, so the loop types one fewer than the
            // limit, each checked as asked again. The last one is typed separately because its
            // screen shows the lock and no new prompt.
            TypeWrongPINs(PINHandler.s_max_incorrect_pin_try_allow - 1);
            Run("type settings_password_input 1111");

            WaitFor("The PIN was entered wrongly 10 times. Please wait 5 minutes and try again.");
            // Ends the wait instead of the 5 minutes' lock.
            PINHandler.CancelCurrentPINSession();
        }

        [Fact]
        public void NewPINIsRetypedAndTheDeviceTakesIt()
        {
            Device.State.RunCommand("pin 1234");
            SaveConfigWithDevice();
            Start();
            WaitFor("Enter your PIN");
            Run("type settings_password_input 1234");
            OpenPINManagement();
            WaitFor("sw_pin Switch \"Use a PIN\" [x]");

            // The first entry sets the new PIN and the second must repeat it. After a mismatch,
            // one more entry of 5678 is enough for the change to go through.
            Run("tap btn_enter_new_pin2");
            Run("type settings_password_input 5678");
            Run("type settings_password_input 5679");
            Dialog("The two PINs do not match. Please try again.", "OK");
            Run("type settings_password_input 5678");
            Dialog("The PIN was changed.", "OK");

            // The device's own status is checked, so the test proves the device stored the PIN and
            // not only the app.
            Assert.Contains("PIN 5678 on", Device.State.RunCommand("status"));
            // The next command carries the new PIN and is not asked for one.
            WaitFor("sw_pin Switch \"Use a PIN\" [x]");
            // Lets the app run for a second of polling, and no PIN prompt may appear in that time.
            Assert.DoesNotContain("Enter your PIN", Run("wait 1000"));
        }

        [Fact]
        public void PINCheckIsSwitchedOffAndOnOnTheDevice()
        {
            Device.State.RunCommand("pin 1234");
            SaveConfigWithDevice();
            Start();
            WaitFor("Enter your PIN");
            Run("type settings_password_input 1234");
            OpenPINManagement();
            WaitFor("sw_pin Switch \"Use a PIN\" [x]");

            // Switching the check off keeps PIN 1234 stored on the device, and only its state
            // changes to off.
            Run("check sw_pin off");
            Dialog("The PIN setting was saved.", "Close");
            Assert.Contains("PIN 1234 off", Device.State.RunCommand("status"));

            Run("check sw_pin on");
            Dialog("The PIN setting was saved.", "Close");
            Assert.Contains("PIN 1234 on", Device.State.RunCommand("status"));
            // Switching the PIN back on also clears the choice to set it up later in the app's
            // config.
            Assert.False(ConfigData.Instance.SetupPINLater);
        }

        [Fact]
        public void PINIsResetThroughTheCloudAfterWrongPasswords()
        {
            Device.State.RunCommand("pin 1234");
            // The config has the login and username but no new token, so the reset form is filled
            // from CloudUsername.
            SaveConfigWithDevice(config =>
            {
                config.HasLoggedIn = true;
                config.CloudUsername = Owner;
            });
            Start();
            WaitFor("Enter your PIN");
            Run("type settings_password_input 1234");
            OpenPINManagement();
            WaitFor("sw_pin Switch \"Use a PIN\" [x]");
            // The reset form opens with the saved username already filled in.
            Assert.Contains("et_username EditText \"" + Owner + "\"", Run("tap btn_enter_reset_pin"));

            Run("type et_password wrong");
            Run("tap btn_reset_pin");
            // The second wrong try reuses the text still in the field. The count of tries left
            // goes from 2 to one.
            Dialog("Wrong username or password. Tries left (2).", "Close");
            Run("tap btn_reset_pin");
            Dialog("Wrong username or password. One try is left.", "Close");
            Run("type et_password " + OwnerPassword);
            Run("tap btn_reset_pin");

            // After the reset's dialog closes, the app is back on the PIN management screen.
            Assert.Contains("== SettingUserSettingPINManagement", Dialog("The PIN was reset.", "Close"));
        }

        [Fact]
        public void PINResetWithALockedAccountTellsTheMinutesLeft()
        {
            LockTenant();
            Device.State.RunCommand("pin 1234");
            SaveConfigWithDevice(config =>
            {
                config.HasLoggedIn = true;
                config.CloudUsername = Tenant;
            });
            Start();
            WaitFor("Enter your PIN");
            Run("type settings_password_input 1234");
            OpenPINManagement();
            WaitFor("sw_pin Switch \"Use a PIN\" [x]");
            // The account was locked before the start, so the right password still meets the
            // lockout and the reset reports how long the wait is.
            Run("tap btn_enter_reset_pin");

            Run("type et_password " + TenantPassword);
            Run("tap btn_reset_pin");

            WaitFor("Too many attempts. Please try again in");
        }
    }
}
