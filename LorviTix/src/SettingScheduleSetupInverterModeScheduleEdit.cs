/*
 * Builds an edit form in code for one inverter mode schedule, chosen by
 * ConfigData.SelectedInverterModeIndex, and writes it back on OK. Start picks the schedule: a new
 * InverterSchedule for -1, otherwise the list entry. It then adds two time buttons, the recurring
 * switch, a date button, a mode spinner, a power field and, for an existing entry, a delete
 * button. OnNextButtonPressed validates the form, copies the values into m_schedule, and appends
 * it to the inverter schedule list in ConfigData when it is new. Delete removes the entry from
 * that list at once. A successful OK, the left button, delete and the load-failure dialog each
 * open the schedule list screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SeldeNex;
using Setting = SeldeNex.App.Setting;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Status;

namespace LorviTix
{
    /// <summary>
    /// Screen for adding, editing or deleting one inverter mode schedule. SelectedInverterModeIndex
    /// of -1 means a new schedule, any other value is its position in the sorted list. The views
    /// are built in code and carry the ids of the load schedule and inverter mode layouts.
    /// </summary>
    [Activity(Label = "@string/setting_schedule_invertermodesch_edit", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SettingScheduleSetupInverterModeScheduleEdit : ActivityWithTwoButtons
    {
        /// <summary>
        /// The schedule the form edits; a new one reaches the configuration only when OK passes
        /// validation.
        /// </summary>
        private InverterSchedule m_schedule;

        private Button m_btnStartTime;
        private Button m_btnEndTime;
        private Switch m_swRecurring;
        private Button m_btnDate;
        private Spinner m_spinnerMode;
        private EditText m_editPower;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Called before base.OnCreate, so the OK text is already set when the base class runs.
            OverrideTextOnRight(GetString(Resource.String.common_ok));
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PageWithList);

            try
            {
                // A bad index or an unparsable stored value throws out of Start; the dialog then
                // takes the user back to the list.
                Start();
            }
            catch (Exception ex)
            {
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation { Method = "OnCreate", Class = "SettingScheduleSetupInverterModeScheduleEdit", NameSpace = "LorviTix" } });
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_DATA_LOAD), GetString(Resource.String.message_CONFIRM), () =>
                {
                    var intentSchedules = new Intent(this, typeof(SettingScheduleSetupInverterModeSchedules));
                    StartActivity(intentSchedules);
                }, true);
            }
        }

        /// <summary>
        /// Goes back to the schedule list without saving.
        /// </summary>
        protected override void OnPreButtonPressed()
        {
            base.OnPreButtonPressed();
            var intentSchedules = new Intent(this, typeof(SettingScheduleSetupInverterModeSchedules));
            StartActivity(intentSchedules);
        }

        /// <summary>
        /// Checks the times and the power, writes the form into the schedule (adding it when new)
        /// and returns to the list.
        /// </summary>
        protected override void OnNextButtonPressed()
        {
            base.OnNextButtonPressed();
            try
            {
                DateTime startTime = TimeFormatter.ParseTime(m_btnStartTime.Text);
                DateTime endTime = TimeFormatter.ParseTime(m_btnEndTime.Text);
                int power = 0;
                // Empty or non-numeric input, or a number too large for int, leaves power at 0,
                // which the next check rejects. "2500" gives 2500.
                int.TryParse(m_editPower.Text, out power);

                // As for load schedules, a window cannot span midnight.
                if (endTime <= startTime)
                {
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.err_global_msg_bad_schedule), GetString(Resource.String.message_CONFIRM), null, true);
                    return;
                }
                // Both schedule modes charge or discharge, so each needs a rate from 1 to the
                // maximum.
                if (power <= 0)
                {
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_SET_INV_MODE_RATE), GetString(Resource.String.message_CONFIRM), null, true);
                    return;
                }
                // A value one above Setting.SCHEDULE_SETTING.MAX_INVERTERMODE_POWER is refused,
                // while the limit itself is accepted.
                if (power > Setting.SCHEDULE_SETTING.MAX_INVERTERMODE_POWER)
                {
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), string.Format(GetString(Resource.String.message_FAIL_SET_INV_MODE_RATE_MAX), Setting.SCHEDULE_SETTING.MAX_INVERTERMODE_POWER), GetString(Resource.String.message_CONFIRM), null, true);
                    return;
                }

                // Stored as "hh:mmtt" and "yyyy-MM-dd", the forms the comparer and the list read.
                m_schedule.StartTime = startTime.ToString("hh:mmtt");
                m_schedule.EndTime = endTime.ToString("hh:mmtt");
                // The date button's "dd/MM/yyyy" text is parsed back and stored even for a
                // recurring schedule, whose date button is hidden.
                m_schedule.ScheduleDate = TimeFormatter.ParseTime(m_btnDate.Text).ToString("yyyy-MM-dd");
                m_schedule.Recurring = m_swRecurring.Checked;
                m_schedule.Mode = ListDataGenerator.Instance.GetInverterModeList_Schedule()[m_spinnerMode.SelectedItemPosition];
                m_schedule.PowerInWatts = power;

                // An existing schedule is already an entry of the list, so only a new one is
                // appended, and it goes at the end.
                if (ConfigData.Instance.SelectedInverterModeIndex == -1)
                {
                    ConfigData.Instance.DeviceConfigs.InverterOperation.Schedules.Add(m_schedule);
                }

                var intentSchedules = new Intent(this, typeof(SettingScheduleSetupInverterModeSchedules));
                StartActivity(intentSchedules);
            }
            catch (Exception ex)
            {
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation { Method = "OnNextButtonPressed", Class = "SettingScheduleSetupInverterModeScheduleEdit", NameSpace = "LorviTix" } });
                // There is no navigation here, so the form stays open with the entered values and
                // OK can be pressed again.
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_DATA_SAVE), GetString(Resource.String.message_CONFIRM), null, true);
            }
        }

        private void Start()
        {
            var schedules = ConfigData.Instance.DeviceConfigs.InverterOperation.Schedules;
            // An index outside the list throws here, and OnCreate catches it.
            m_schedule = ConfigData.Instance.SelectedInverterModeIndex == -1 ? new InverterSchedule() : schedules[ConfigData.Instance.SelectedInverterModeIndex];

            LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.layout_list_content);

            m_btnStartTime = AddTimeButton(layout, Resource.Id.sched_startTime, m_schedule.StartTime);
            m_btnEndTime = AddTimeButton(layout, Resource.Id.sched_endTime, m_schedule.EndTime);

            m_swRecurring = new Switch(this) { Id = Resource.Id.SettingsScheduleSetupMode_Switch };
            m_swRecurring.Text = GetString(Resource.String.scheduleStatus_Recurring);
            // Checked is set before the handler is attached, so setup does not run the handler
            // while m_btnDate is still null.
            m_swRecurring.Checked = m_schedule.Recurring;
            // The date is only used for one-off schedules.
            m_swRecurring.CheckedChange += (sender, e) =>
            {
                m_btnDate.Visibility = e.IsChecked ? ViewStates.Gone : ViewStates.Visible;
            };
            layout.AddView(m_swRecurring);

            m_btnDate = new Button(this) { Id = Resource.Id.sched_date };
            m_btnDate.Text = TimeFormatter.ParseTime(m_schedule.ScheduleDate).ToString("dd/MM/yyyy");
            // The handler did not run during setup, so the date button's first visibility is set
            // here from the stored flag.
            m_btnDate.Visibility = m_schedule.Recurring ? ViewStates.Gone : ViewStates.Visible;
            m_btnDate.Click += (sender, e) =>
            {
                // Parsed from the shown text so the picker opens on the date currently displayed,
                // including one picked earlier on this screen.
                DateTime date = TimeFormatter.ParseTime(m_btnDate.Text);
                DatePickerDialog dialog = new DatePickerDialog(this, (s, ev) =>
                {
                    // The picker's month is zero-based.
                    m_btnDate.Text = (ev.DayOfMonth).ToString("00") + "/" + (ev.MonthOfYear + 1).ToString("00") + "/" + ev.Year;
                }, date.Year, date.Month - 1, date.Day);

                dialog.Show();
            };
            layout.AddView(m_btnDate);

            TextView tv_mode = new TextView(this);
            tv_mode.Text = GetString(Resource.String.setting_schedule_invertermode);
            layout.AddView(tv_mode);

            // Shows the display names; the stored mode is the internal name at the same position.
            m_spinnerMode = new Spinner(this) { Id = Resource.Id.inverterModeOperationSpinner };
            var adapterMode = new ArrayAdapter(this, Resource.Layout.SpinnerItemLayoutPlain, ListDataGenerator.Instance.GetInverterModeDisplayList_Schedule());
            adapterMode.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            m_spinnerMode.Adapter = adapterMode;
            int mode_index = ListDataGenerator.Instance.GetInverterModeList_Schedule().IndexOf(m_schedule.Mode);
            // IndexOf returns -1 for a mode that is not in the schedule mode list, and the spinner
            // then falls back to the first entry.
            m_spinnerMode.SetSelection(mode_index >= 0 ? mode_index : 0);
            layout.AddView(m_spinnerMode);

            TextView tv_power = new TextView(this);
            tv_power.Text = GetString(Resource.String.setting_schedule_invertermode_power);
            layout.AddView(tv_power);

            m_editPower = new EditText(this) { Id = Resource.Id.invertermode_mode_input };
            // Shown without decimals; OK reads the field back with int.TryParse.
            m_editPower.Text = m_schedule.PowerInWatts.ToString("0");
            layout.AddView(m_editPower);

            // Only an existing schedule can be deleted.
            if (ConfigData.Instance.SelectedInverterModeIndex != -1)
            {
                Button btn_delete = new Button(this) { Id = Resource.Id.btn_delete_schedule };
                btn_delete.Text = GetString(Resource.String.action_global_delete);
                btn_delete.Click += (sender, e) =>
                {
                    // Removes the entry straight from the configuration's list, with no
                    // confirmation and no OK, using the index this screen opened with.
                    schedules.RemoveAt(ConfigData.Instance.SelectedInverterModeIndex);

                    var intentSchedules = new Intent(this, typeof(SettingScheduleSetupInverterModeSchedules));
                    StartActivity(intentSchedules);
                };
                layout.AddView(btn_delete);
            }
        }

        /// <summary>
        /// Adds a button that shows a stored "hh:mmtt" time as "HH:mm" and picks a new one.
        /// </summary>
        private Button AddTimeButton(LinearLayout layout, int id, string time)
        {
            Button btn = new Button(this) { Id = id };
            // Example: a stored "01:30PM" shows as "13:30". The picker writes the same 24-hour
            // form back, and OnNextButtonPressed parses it.
            btn.Text = TimeFormatter.ParseTime(time).ToString("HH:mm");
            btn.Click += (sender, e) =>
            {
                // Parsing the button's current text opens the picker at the last chosen time, not
                // the stored one.
                DateTime current = TimeFormatter.ParseTime(btn.Text);
                TimePickerDialog dialog = new TimePickerDialog(this, (s, ev) =>
                {
                    // Zero-padded, so hour 7 and minute 5 become "07:05", matching the 24-hour
                    // mode the picker was opened in.
                    btn.Text = ev.HourOfDay.ToString("00") + ":" + ev.Minute.ToString("00");
                }, current.Hour, current.Minute, true);

                dialog.Show();
            };
            layout.AddView(btn);
            return btn;
        }
    }
}
