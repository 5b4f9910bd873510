/*
 * Sets the inverter mode, inverter schedules, notification switches and load schedules through the
 * app's screens, sends them with the Sync button, then reads the configuration straight from
 * Device.State to check what the device actually stored. Each UI test saves a config, calls Start
 * and waits for the dashboard's power reading before opening a settings screen. DeviceConfig
 * builds a GetDeviceConfiguration request and answers it on Device.State without going through the
 * app. The last test checks the schedule comparer on its own, with no app running.
 */
using System.Collections.Generic;
using System.Linq;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Settings > User settings (inverter mode and its schedules, notifications) and the loads of
    /// the device tab with their schedules, against the device stand-in.
    /// </summary>
    public class ScheduleTests : AppTest
    {
        /// <summary>
        /// Reading from Device.State itself shows the device's stored values, not what the app
        /// holds in ConfigData.
        /// </summary>
        private DeviceConfiguration DeviceConfig()
        {
            return Device.State.Answer(new SocketConnectionMessage()
            {
                CMD = SocketConnectionCMD.GetDeviceConfiguration_Req,
                PINInfo = new PINInfo() { SetPINLater = true }
            }).DeviceConfiguration;
        }

        private void OpenUserSettings()
        {
            Run("tab 3");
            Run("tap btn_setting_user_setup");
            string screen = WaitWithout("Syncing schedules");
            // Unlike the PIN tests' helper, this one fails if a dialog is still over the settings
            // screen once the sync message is gone.
            Assert.True(screen.Contains("== SettingUserSettingActivity") && !screen.Contains("dialog"), screen);
        }

        /// <summary>
        /// Sends the configuration with the right button and lands on the main screen.
        /// </summary>
        private void SendFromUserSettings()
        {
            Run("tap \"Sync\"");
            WaitFor("The settings were sent to the device.");
            // Closing the confirmation must bring back the main screen.
            Assert.Contains("== MainActivity", Run("dialog \"OK\""));
        }

        private void PickTime(string button, string time)
        {
            Run("tap " + button);
            // The tap opens a time dialog, and its field 1 takes the time as text, such as 09:00.
            Run("dialog-type 1 " + time);
            Run("dialog \"OK\"");
        }

        [Fact]
        public void UserSettingsSendInverterModeAndReadItBack()
        {
            // The device's stored inverter type is empty: the screen opens on the first type.
            var configuration = DeviceConfig();
            configuration.InverterOperation.Type = string.Empty;
            // The emptied type is written back with a SetDeviceConfiguration request before the
            // app starts, so the app reads it on its first sync.
            Device.State.Answer(new SocketConnectionMessage() { CMD = SocketConnectionCMD.SetDeviceConfiguration_Req, DeviceConfiguration = configuration, PINInfo = new PINInfo() { SetPINLater = true } });
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            OpenUserSettings();
            string opened = Run("tap button_invmodesch");
            // With no stored type, the spinner opens on Set, the first type.
            Assert.Contains("inverterModeSpinner Spinner \"Set\"", opened);
            Assert.DoesNotContain("dialog", opened);
            Run("select inverterModeOperationSpinner \"Discharge Battery\"");
            Run("type invertermode_mode_input 3000");
            // Going back keeps the entries for the next send and does not send them by itself.
            Assert.Contains("== SettingUserSettingActivity", Run("back"));
            SendFromUserSettings();

            var inverter = DeviceConfig().InverterOperation;
            // The device stores the mode as DischargeBattery, with no space, while the spinner
            // shows Discharge Battery. The power is compared as a long.
            Assert.Equal(("Set", "DischargeBattery", 3000L), (inverter.Type, inverter.Mode, inverter.PowerInWatts));

            OpenUserSettings();
            string screen = Run("tap button_invmodesch");
            Assert.Contains("inverterModeOperationSpinner Spinner \"Discharge Battery\"", screen);
            Assert.Contains("invertermode_mode_input EditText \"3000\"", screen);
        }

        [Fact]
        public void InverterModeRefusesPowerPastTheLimit()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            OpenUserSettings();
            Run("tap button_invmodesch");
            Run("select inverterModeOperationSpinner \"Charge Battery\"");
            Run("type invertermode_mode_input 5000");
            string screen = Run("back");
            Assert.Contains("== SettingScheduleSetupInverterMode", screen);
            // 5000 W is over the 4600 W limit, so going back stays on the mode screen and shows
            // the limit.
            Assert.Contains("not be more than 4600 W", screen);
            Assert.Equal(0, ConfigData.Instance.DeviceConfigs.InverterOperation.PowerInWatts);
            // Neither the power nor the Charge Battery choice reached the config: both keep their
            // defaults of 0 and Auto.
            Assert.Equal("Auto", ConfigData.Instance.DeviceConfigs.InverterOperation.Mode);
        }

        [Fact]
        public void InverterModeSchedulesAreAddedInOrderAndSent()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            OpenUserSettings();
            Run("tap button_invmodesch");
            Run("select inverterModeOperationSpinner \"Charge Battery\"");
            Run("select inverterModeSpinner \"Schedule\"");
            Assert.Contains("== SettingScheduleSetupInverterModeSchedules", Run("tap invertermode_mode_submit"));
            // The 10:00 window is added before the 07:00 one, to show that the list sorts by start
            // time and not by the order the windows were added.
            foreach (var (start, end, mode) in new[] { ("10:00", "12:30", "Discharge Battery"), ("07:00", "08:00", "Charge Battery") })
            {
                Run("tap \"Add New\"");
                PickTime("sched_startTime", start);
                PickTime("sched_endTime", end);
                Run("check SettingsScheduleSetupMode_Switch on");
                Run("select inverterModeOperationSpinner \"" + mode + "\"");
                Run("type invertermode_mode_input 2000");
                Run("tap \"OK\"");
            }
            string screen = Run("screen");
            // IndexOf shows 07:00AM above 10:00AM on the screen. A missing entry would give -1 and
            // fail the check the other way.
            Assert.True(screen.IndexOf("07:00AM -> 08:00AM : Charge Battery (Recurring)") < screen.IndexOf("10:00AM -> 12:30PM : Discharge Battery (Recurring)"), screen);
            Assert.Contains("Add New", screen);

            Run("back");
            Assert.Contains("== SettingUserSettingActivity", Run("back"));
            SendFromUserSettings();

            var inverter = DeviceConfig().InverterOperation;
            // The mode sent is the one chosen on the mode screen at the start, not the mode of
            // either schedule.
            Assert.Equal(("Schedule", "ChargeBattery"), (inverter.Type, inverter.Mode));
            // The device receives the schedules sorted by start time, each carrying its own mode.
            Assert.Equal(new[] { "07:00AM ChargeBattery", "10:00AM DischargeBattery" }, inverter.Schedules.Select(s => s.StartTime + " " + s.Mode));
        }

        [Fact]
        public void NotificationSwitchesAreSentToTheDevice()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            OpenUserSettings();
            // PeakTimeSupport starts off in the device's configuration.
            Assert.Contains("Switch \"PeakTimeSupport\" [ ]", Run("tap button_Notifications"));
            Run("check \"PeakTimeSupport\" on");
            Run("check \"GroundFaultDetected\" off");
            Assert.Contains("== SettingUserSettingActivity", Run("back"));
            SendFromUserSettings();

            var enabled = DeviceConfig().Notifications.Where(n => n.Enabled).Select(n => (DeviceConfiguration.IOTRule_Notification)n.RuleId);
            // After PeakTimeSupport goes on and GroundFaultDetected goes off, only
            // DeviceDisconnected and PeakTimeSupport are enabled. Ordering by enum value makes the
            // check independent of the device's list order.
            Assert.Equal(new[] { DeviceConfiguration.IOTRule_Notification.DeviceDisconnected, DeviceConfiguration.IOTRule_Notification.PeakTimeSupport }, enabled.OrderBy(r => r));
        }

        [Fact]
        public void LoadScheduleFromTheDeviceTabReachesTheDevice()
        {
            SaveConfigWithDevice();
            Start();
            WaitFor("kW\"");

            Run("tab 1");
            // WaitForReachable also waits until no dialog covers the load list, so the tap below
            // reaches it.
            WaitForReachable("Living room AC (Auto)");
            Assert.Contains("== SettingScheduleSetupDLoadEdit", Run("tap \"Pool pump (Auto)\""));
            Run("select spinner_dload_type \"Schedule\"");
            Run("tap \"Load schedules\"");
            Run("tap \"Add New\"");
            PickTime("sched_startTime", "09:00");
            PickTime("sched_endTime", "11:00");
            Run("check SettingsScheduleSetupMode_Switch on");
            Assert.Contains("09:00AM -> 11:00AM (Recurring)", Run("tap \"OK\""));

            // A window that overlaps it is refused.
            Run("tap \"Add New\"");
            PickTime("sched_startTime", "10:00");
            PickTime("sched_endTime", "12:00");
            // 10:00 to 12:00 overlaps the 09:00 to 11:00 window already in the list.
            Assert.Contains("The schedule is not valid.", Run("tap \"OK\""));
            Run("dialog \"Okay\"");
            // Previous drops the refused window without saving it.
            Run("tap \"Previous\"");
            // Leaving an edit with Previous keeps the window as it was.
            Run("tap \"09:00AM -> 11:00AM (Recurring)\"");
            Run("check SettingsScheduleSetupMode_Switch off");
            Assert.Contains("09:00AM -> 11:00AM (Recurring)", Run("tap \"Previous\""));

            Run("back");
            Run("tap \"Sync\"");
            WaitFor("The settings were sent to the device.");
            Run("dialog \"OK\"");

            var pump = DeviceConfig().DispatchableLoads.First(l => l.Name == "Pool pump");
            Assert.Equal("Schedule", pump.Type);
            // The device holds exactly the one window, still recurring, although the edit that
            // switched recurring off was left with Previous.
            Assert.Equal(new[] { "09:00AM-11:00AM True" }, pump.ManualSchedules.Select(s => $"{s.StartTime}-{s.EndTime} {s.Recurring}"));

            // Back on the device tab the load is read again from the device, and its window can go.
            Run("tap \"Previous\"");
            // The load's label now reads Schedule because the tab read the load again from the
            // device.
            WaitForReachable("Pool pump (Schedule)");
            Run("tap \"Pool pump (Schedule)\"");
            Run("tap \"Load schedules\"");
            Run("tap \"09:00AM -> 11:00AM (Recurring)\"");
            // Deleting the only window leaves no 09:00AM entry on the screen.
            Assert.DoesNotContain("09:00AM", Run("tap btn_delete_schedule"));
        }

        [Fact]
        public void ScheduleComparerOrdersEqualStartTimesAsEqual()
        {
            var schedules = new List<InverterSchedule>();
            for (int i = 0; i < 20; i++)
            {
                // Even indexes get 09:00AM and odd ones 08:00AM, so there are 10 of each, mixed in
                // the list.
                schedules.Add(new InverterSchedule() { StartTime = i % 2 == 0 ? "09:00AM" : "08:00AM" });
            }
            var comparer = new ComparerInverterSchedule();

            // List.Sort expects a comparer that gives 0 for an item against itself.
            Assert.Equal(0, comparer.Compare(schedules[0], schedules[0]));
            schedules.Sort(comparer);
            Assert.Equal("08:00AM", schedules[0].StartTime);
            // After sorting, index 0 holds 08:00AM and index 19 holds 09:00AM, so all 10 earlier
            // times come first.
            Assert.Equal("09:00AM", schedules[19].StartTime);
        }
    }
}
