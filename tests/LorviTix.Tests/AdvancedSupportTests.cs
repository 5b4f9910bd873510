using System;
using System.IO;
using Com.Quanotia.Androidssh;
using SeldeNex.App.AppData;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Settings > Advanced support against the device stand-in: time sync over the LAN socket,
    /// time zone and support script over the controller's SSH.
    /// </summary>
    public class AdvancedSupportTests : AppTest
    {
        /// <summary>
        /// Returns the screen once it shows the controller's zone, which the screen shows only
        /// after reaching Advanced support from the settings tab.
        /// </summary>
        private string OpenAdvancedSupport()
        {
            SaveConfigWithDevice();
            Start();
            // The screen reads the controller's zone from the status once: open it when the app
            // holds this device's status (an earlier test's device may have had another zone).
            WaitUntil(_ => ReadyStatus(status => status?.OuijaBoard?.TimeZone) == Device.Settings.TimeZone, "no status of this device");
            Run("tab 3");
            Run("tap btn_setting_advanced_support");
            return WaitFor("Controller time zone: AUS Eastern Standard Time");
        }

        /// <summary>
        /// Gives the phone's zone as a Windows id, the form the status line holds. An IANA id such
        /// as Australia/Sydney becomes AUS Eastern Standard Time. An id that does not convert, as a
        /// Windows id already would not, is used as it stands.
        /// </summary>
        private static string PhoneZone()
        {
            return TimeZoneInfo.TryConvertIanaIdToWindowsId(TimeZoneInfo.Local.Id, out string zone) ? zone : TimeZoneInfo.Local.Id;
        }

        [Fact]
        public void SyncTimeSetsTheDevicesClockAndZone()
        {
            OpenAdvancedSupport();

            Run("tap buttonSyncTime");
            Run("dialog \"Yes\"");
            WaitFor("The inverter time was set.");
            // True means the LAN-socket sync set the clock as well as the zone.
            Assert.Contains($" {PhoneZone()}  time synced True", Device.State.RunCommand("status"));
        }

        [Fact]
        public void SyncTimeShowsTheFailureWhenTheDeviceIsGone()
        {
            OpenAdvancedSupport();
            Device.Dispose();

            Run("tap buttonSyncTime");
            Run("dialog \"Yes\"");
            WaitFor("The inverter time could not be set.");
        }

        [Fact]
        public void SyncTimeZoneSetsTheZoneOverSsh()
        {
            OpenAdvancedSupport();

            Run("tap buttonSyncTimezone");
            WaitFor("The time zone was sent. The controller will restart.");
            Run("dialog \"OK\"");
            Assert.Contains($" {PhoneZone()}  time synced False", Device.State.RunCommand("status"));
        }

        [Fact]
        public void UpdateScriptServicesCopiesTheHelperAndReplacesTheTask()
        {
            long size = new FileInfo(Path.Combine(AppContext.BaseDirectory, "Assets", "AttachedFiles", "CommandInvoker.exe")).Length;
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            // Console output is captured through a synchronized writer so that writes from several
            // threads don't interleave. It holds the event line the app prints when the update
            // ends. The finally restores the real console even when a wait fails.
            Console.SetOut(TextWriter.Synchronized(printed));
            try
            {
                OpenAdvancedSupport();

                Run("tap buttonSyncScript");
                WaitFor("The support script was installed on the controller.");
            }
            finally
            {
                Console.SetOut(console);
            }
            string status = Device.State.RunCommand("status");
            // The trailing newline makes this path the whole of the task's entry.
            Assert.Contains(@"tasks RBCommandInvoker: c:\Data\Users\Administrator\Documents\CommandInvoker.exe" + Environment.NewLine, status);
            Assert.Contains($@"files c:\Data\Users\Administrator\Documents\CommandInvoker.exe ({size} bytes)", status);
            Assert.Contains("Event UpdateScriptServicesDone SerialNumber=RB000123, result=True", printed.ToString());
        }

        [Fact]
        public void SshRefusesAWrongPassword()
        {
            // Goes straight to the controller's SSH port with the app's account, bypassing the
            // app. Both the login and a restart command must fail.
            using (var client = new SSHClient())
            {
                Assert.False(client.SetConnection(DeviceIP, ConfigData.s_int_ROSS_ssh_port, ConfigData.s_string_ROSS_ssh_account, "wrong"));
                Assert.False(client.SendCommand(new[] { "shutdown /r /t 5" }));
            }
        }
    }
}
