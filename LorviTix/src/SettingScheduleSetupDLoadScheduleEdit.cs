/*
 * Lets the user create or edit one timed window for the selected dispatchable load, which is
 * either a relay load or an IoT device, and writes it into that load's schedule list held in
 * ConfigData. ConfigData.SelectedDLoadScheduleIndex chooses the mode: -1 means a new window, any
 * other value is the position of the window being edited. OnCreate wires the recurring switch and
 * the delete button, then Start picks the relay or IoT setup. That setup fills the time and date
 * buttons from the schedule object and attaches picker dialogs that change only the button text.
 * The right button reads those texts back, rejects windows that end too early or clash with
 * another window, updates the object, appends it when new and returns to the schedule list.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Exceptions;

namespace LorviTix
{
    /// <summary>
    /// Registered as an Android activity with a resource label, held in portrait orientation.
    /// </summary>
    [Activity(Label = "@string/setting_schedule_dloadsch_edit", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SettingScheduleSetupDLoadScheduleEdit : ActivityWithTwoButtons
    {
        
        /// <summary>
        /// Only one of these two fields is set for a given load.
        /// </summary>
        private DispatchableLoadSchedule m_dlsSchedule_Relay;
        /// <summary>
        /// Whichever field is set holds the window being worked on: a fresh object for a new entry,
        /// or the list element itself when editing, so saving writes straight into the load's list.
        /// </summary>
        private IoTDeviceSchedule m_dlsSchedule_IoT;

        #region OVERRIDES

        /// <summary>
        /// Goes back to the schedule list without saving; edits made through the pickers live only
        /// in the button texts, and the recurring switch only changes the form until saving.
        /// </summary>
        protected override void OnPreButtonPressed()
        {
            base.OnPreButtonPressed();
            Intent intent = new Intent(this, typeof(SettingScheduleSetupDLoadSchedules));
            StartActivity(intent);
        }

        /// <summary>
        /// Saves through the relay or IoT path, chosen by whether a relay load is selected. Any
        /// exception thrown while reading the form or saving is logged and answered with an error
        /// dialog whose OK button opens MainActivity.
        /// </summary>
        protected override void OnNextButtonPressed()
        {
            base.OnNextButtonPressed();
            try
            {
                if (ConfigData.Instance.CurrentSelectedDLoad_Relay != null)
                {
                    SaveAndExit_Relay();
                }
                else
                {
                    SaveAndExit_IoT();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = ex,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Method = nameof(OnNextButtonPressed),
                        Class = nameof(SettingScheduleSetupDLoadScheduleEdit),
                        NameSpace = nameof(LorviTix)
                    }
                });
                MessageDialogHandler.ShowMessageWithOneButton
                    (GetString(Resource.String.err_global_title_bad_load_config),
                        GetString(Resource.String.err_global_msg_bad_dload_config),
                        GetString(Resource.String.btn_global_okay), () =>
                        {
                            Intent intent = new Intent(this, typeof(MainActivity));
                            StartActivity(intent);
                        }, true);

            }

        }
        #endregion OVERRIDES

        #region SAVE DATA

        /// <summary>
        /// Reads the form back from the button texts rather than from the schedule object, so
        /// picker changes reach the schedule only here. A rejected window shows the bad-schedule
        /// dialog and returns, leaving the object and the list unchanged and this screen open.
        /// </summary>
        private void SaveAndExit_IoT()
        {
            Button btn_stime = FindViewById<Button>(Resource.Id.sched_startTime);
            Button btn_etime = FindViewById<Button>(Resource.Id.sched_endTime);
            Button btn_date = FindViewById<Button>(Resource.Id.sched_date);
            Switch sw_recurring = FindViewById<Switch>(Resource.Id.SettingsScheduleSetupMode_Switch);
            // The time buttons hold the HH:mm text written by setup and the pickers. The date
            // button holds dd/MM/yyyy and is converted to yyyy-MM-dd, the form written to
            // ScheduleDate and compared against it below.
            DateTime startTime = TimeFormatter.ParseTime(btn_stime.Text);
            DateTime endTime = TimeFormatter.ParseTime(btn_etime.Text);
            string dateString = TimeFormatter.ParseTime(btn_date.Text).ToString("yyyy-MM-dd");

            // A window must end strictly after it starts within one day, so equal times are
            // rejected, and so are windows that cross midnight, such as 22:00 to 01:00.
            if (endTime <= startTime)
            {
                MessageDialogHandler.ShowMessageWithOneButton
                    (GetString(Resource.String.err_global_title_bad_load_config),
                        GetString(Resource.String.err_global_msg_bad_schedule),
                        GetString(Resource.String.btn_global_okay), null, true);
                return;
            }

            //loop through schedules ie slots and see if new time overlapped with others
            for (int timeIndex = 0; timeIndex < ConfigData.Instance.CurrentSelectedDLoad_IoT.IoTDeviceSchedules.Count; timeIndex++)
            {
                IoTDeviceSchedule s = ConfigData.Instance.CurrentSelectedDLoad_IoT.IoTDeviceSchedules[timeIndex];
                bool overlaps = false;
                // The reference comparison skips the window being edited, which sits in the list
                // itself, so it cannot clash with its own earlier times. A new window is not in
                // the list yet, so every entry is checked against it.
                if (s != m_dlsSchedule_IoT)
                {
                    DateTime sStartTime = TimeFormatter.ParseTime(s.StartTime);
                    DateTime sEndTime = TimeFormatter.ParseTime(s.EndTime);
                    // Two windows can clash only if either one repeats daily or both fall on the
                    // same date; otherwise overlaps stays false.
                    if (sw_recurring.Checked || s.Recurring || s.ScheduleDate.Equals(dateString))
                    {
                        // A shared start or a shared end counts as a clash outright. Otherwise the
                        // strict comparisons let windows touch: a new 09:00–10:00 against an
                        // existing 08:00–09:00 passes, since no boundary lies strictly inside the
                        // other window. A new 09:00–11:00 against 10:00–12:00 fails, because 11:00
                        // lies inside it.
                        if (startTime != sStartTime && endTime != sEndTime) //not the same
                            overlaps = (startTime > sStartTime && startTime < sEndTime)
                                       || (endTime > sStartTime && endTime < sEndTime) //the new startTime or endTime falls inside another schedule
                                       || (sStartTime > startTime && sStartTime < endTime)
                                       || (sEndTime > startTime && sEndTime < endTime); //another schedule falls inside the new startTime/endTime schedule			
                        else
                        {
                            overlaps = true;
                        }
                    }
                    else
                    {
                        overlaps = false;
                    }
                }

                // The first clash ends the loop with a dialog, so nothing is saved.
                if (overlaps)
                {
                    //overlaps
                    MessageDialogHandler.ShowMessageWithOneButton
                        (GetString(Resource.String.err_global_title_bad_load_config),
                            GetString(Resource.String.err_global_msg_bad_schedule),
                            GetString(Resource.String.btn_global_okay), null, true);
                    return;
                }
            }

            m_dlsSchedule_IoT.ScheduleDate = dateString;
            m_dlsSchedule_IoT.Recurring = sw_recurring.Checked;
            // Times are stored in 12-hour form with the culture's AM/PM designator, unlike the
            // 24-hour HH:mm on the buttons; for example, 14:05 is stored as 02:05 followed by the
            // PM designator.
            m_dlsSchedule_IoT.StartTime = startTime.ToString("hh:mmtt");
            m_dlsSchedule_IoT.EndTime = endTime.ToString("hh:mmtt");

            //If new schedule add to Config Data List
            if (ConfigData.Instance.SelectedDLoadScheduleIndex == -1)
                ConfigData.Instance.CurrentSelectedDLoad_IoT.IoTDeviceSchedules.Add(m_dlsSchedule_IoT);

            // Cleared so a second press cannot add the same object twice.
            m_dlsSchedule_IoT = null;

            // Finish removes this editor, so going back from the list does not return to it.
            Intent intent = new Intent(this, typeof(SettingScheduleSetupDLoadSchedules));
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Runs the same checks and steps as the IoT save, applied to the relay load's
        /// ManualSchedules and to m_dlsSchedule_Relay.
        /// </summary>
        private void SaveAndExit_Relay()
        {
            Button btn_stime = FindViewById<Button>(Resource.Id.sched_startTime);
            Button btn_etime = FindViewById<Button>(Resource.Id.sched_endTime);
            Button btn_date = FindViewById<Button>(Resource.Id.sched_date);
            Switch sw_recurring = FindViewById<Switch>(Resource.Id.SettingsScheduleSetupMode_Switch);
            DateTime startTime = TimeFormatter.ParseTime(btn_stime.Text);
            DateTime endTime = TimeFormatter.ParseTime(btn_etime.Text);
            string dateString = TimeFormatter.ParseTime(btn_date.Text).ToString("yyyy-MM-dd");

            if (endTime <= startTime)
            {
                MessageDialogHandler.ShowMessageWithOneButton
                    (GetString(Resource.String.err_global_title_bad_load_config),
                        GetString(Resource.String.err_global_msg_bad_schedule),
                        GetString(Resource.String.btn_global_okay), null, true);
                return;
            }

            //loop through schedules ie slots and see if new time overlapped with others
            for (int timeIndex = 0; timeIndex < ConfigData.Instance.CurrentSelectedDLoad_Relay.ManualSchedules.Count; timeIndex++)
            {
                DispatchableLoadSchedule s = ConfigData.Instance.CurrentSelectedDLoad_Relay.ManualSchedules[timeIndex];
                bool overlaps = false;
                if (s != m_dlsSchedule_Relay)
                {
                    DateTime sStartTime = TimeFormatter.ParseTime(s.StartTime);
                    DateTime sEndTime = TimeFormatter.ParseTime(s.EndTime);

                    if (sw_recurring.Checked || s.Recurring || s.ScheduleDate.Equals(dateString))
                    {
                        if (startTime != sStartTime && endTime != sEndTime) //not the same
                            overlaps = (startTime > sStartTime && startTime < sEndTime)
                                       || (endTime > sStartTime && endTime < sEndTime) //the new startTime or endTime falls inside another schedule
                                       || (sStartTime > startTime && sStartTime < endTime)
                                       || (sEndTime > startTime && sEndTime < endTime); //another schedule falls inside the new startTime/endTime schedule			
                        else
                        {
                            overlaps = true;
                        }
                    }
                    else
                    {
                        overlaps = false;
                    }
                }

                if (overlaps)
                {
                    //overlaps
                    MessageDialogHandler.ShowMessageWithOneButton
                        (GetString(Resource.String.err_global_title_bad_load_config),
                            GetString(Resource.String.err_global_msg_bad_schedule),
                            GetString(Resource.String.btn_global_okay), null, true);
                    return;
                }
            }

            m_dlsSchedule_Relay.Recurring = sw_recurring.Checked;
            m_dlsSchedule_Relay.StartTime = startTime.ToString("hh:mmtt");
            m_dlsSchedule_Relay.EndTime = endTime.ToString("hh:mmtt");
            m_dlsSchedule_Relay.ScheduleDate = dateString;

            //If new schedule add to Config Data List
            if (ConfigData.Instance.SelectedDLoadScheduleIndex == -1)
                ConfigData.Instance.CurrentSelectedDLoad_Relay.ManualSchedules.Add(m_dlsSchedule_Relay);

            // Cleared after saving.
            m_dlsSchedule_Relay = null;

            Intent intent = new Intent(this, typeof(SettingScheduleSetupDLoadSchedules));
            StartActivity(intent);
            Finish();
        }
        #endregion SAVE DATA

        #region SETUP
        /// <summary>
        /// Binds m_dlsSchedule_Relay to a new object for index -1, or else to the list entry at the
        /// selected index. It then fills the switch, time buttons and date button from that object
        /// and attaches the picker handlers. The handlers read the field when clicked, so they use
        /// whatever schedule it holds at that moment.
        /// </summary>
        private void SetupForRelaySchedule()
        {
            if (ConfigData.Instance.SelectedDLoadScheduleIndex == -1)
            {
                //new schedule
                m_dlsSchedule_Relay = new DispatchableLoadSchedule();
            }
            else
            {
                //editing
                m_dlsSchedule_Relay = ConfigData.Instance.CurrentSelectedDLoad_Relay.ManualSchedules[ConfigData.Instance.SelectedDLoadScheduleIndex];
            }

            Switch sw_recurring = FindViewById<Switch>(Resource.Id.SettingsScheduleSetupMode_Switch);
            sw_recurring.Checked = m_dlsSchedule_Relay.Recurring;

            DateTime stime = TimeFormatter.ParseTime(m_dlsSchedule_Relay.StartTime);
            Button btn_stime = FindViewById<Button>(Resource.Id.sched_startTime);
            // The stored time is redisplayed in 24-hour HH:mm, the form the save path parses back.
            btn_stime.Text = stime.ToString("HH:mm");
            btn_stime.Click += (sender, e) =>
            {
                // The picker opens at the saved start time read from the schedule object, not at
                // the time on the button, so a second change starts again from the stored value.
                DateTime startTime = TimeFormatter.ParseTime(m_dlsSchedule_Relay.StartTime);
                TimePickerDialog dialog = new TimePickerDialog(this, (s, ev) =>
                 {
                     // The picker's hour and minute are zero-padded into HH:mm (7 and 5 become
                     // 07:05), parsed and shown again; only the button text changes.
                     DateTime nTime = TimeFormatter.ParseTime(ev.HourOfDay.ToString("00") + ":" + ev.Minute.ToString("00"));
                     btn_stime.Text = nTime.ToString("HH:mm");
                 }, startTime.Hour, startTime.Minute, true);

                dialog.Show();
            };

            DateTime etime = TimeFormatter.ParseTime(m_dlsSchedule_Relay.EndTime);
            Button btn_etime = FindViewById<Button>(Resource.Id.sched_endTime);
            btn_etime.Text = etime.ToString("HH:mm");
            btn_etime.Click += (sender, e) =>
            {
                DateTime endTime = TimeFormatter.ParseTime(m_dlsSchedule_Relay.EndTime);
                TimePickerDialog dialog = new TimePickerDialog(this, (s, ev) =>
                 {
                     DateTime nTime = TimeFormatter.ParseTime(ev.HourOfDay.ToString("00") + ":" + ev.Minute.ToString("00"));
                     btn_etime.Text = nTime.ToString("HH:mm");
                 }, endTime.Hour, endTime.Minute, true);
                dialog.Show();
            };

            TableRow trow_date = FindViewById<TableRow>(Resource.Id.SettingScheduleSetupDLoadEdit_Layout_DateRow);
            // Recurring windows have no date, so the row starts hidden to match the switch; the
            // CheckedChange handler in OnCreate keeps it in step after that.
            trow_date.Visibility = m_dlsSchedule_Relay.Recurring ? ViewStates.Gone : ViewStates.Visible;

            // A window without a date shows today, so saving a new one-off window uses today's
            // date unless another one is picked.
            DateTime dateTime = DateTime.Now;
            if (m_dlsSchedule_Relay.ScheduleDate != null)
            {
                dateTime = TimeFormatter.ParseTime(m_dlsSchedule_Relay.ScheduleDate);
            }

            Button btn_date = FindViewById<Button>(Resource.Id.sched_date);
            btn_date.Text = dateTime.ToString("dd/MM/yyyy");
            btn_date.Click += (sender, e) =>
            {
                // The date picker opens at the stored ScheduleDate, not at the date on the button.
                DateTime date = TimeFormatter.ParseTime(m_dlsSchedule_Relay.ScheduleDate);
                DatePickerDialog dialog = new DatePickerDialog(this, (s, ev) =>
                {
                    // Android's date picker numbers months from zero, hence Month - 1 when opening
                    // and MonthOfYear + 1 here. Month index 2 with day 5 gives 05/03/ and then the
                    // year, the dd/MM/yyyy form the save path reads.
                    string dateString = (ev.DayOfMonth).ToString("00") + "/" + (ev.MonthOfYear + 1).ToString("00") + "/" + ev.Year;
                    btn_date.Text = dateString;
                }, date.Year, date.Month - 1, date.Day);

                dialog.Show();
            };
        }

        /// <summary>
        /// Does the same as the relay setup, for the IoT device's IoTDeviceSchedules list and
        /// m_dlsSchedule_IoT.
        /// </summary>
        private void SetupForIoTSchedule()
        {
            if (ConfigData.Instance.SelectedDLoadScheduleIndex == -1)
            {
                //new schedule
                m_dlsSchedule_IoT = new IoTDeviceSchedule();
            }
            else
            {
                //editing
                m_dlsSchedule_IoT = ConfigData.Instance.CurrentSelectedDLoad_IoT.IoTDeviceSchedules[ConfigData.Instance.SelectedDLoadScheduleIndex];
            }

            Switch sw_recurring = FindViewById<Switch>(Resource.Id.SettingsScheduleSetupMode_Switch);
            sw_recurring.Checked = m_dlsSchedule_IoT.Recurring;

            DateTime stime = TimeFormatter.ParseTime(m_dlsSchedule_IoT.StartTime);
            Button btn_stime = FindViewById<Button>(Resource.Id.sched_startTime);
            btn_stime.Text = stime.ToString("HH:mm");
            btn_stime.Click += (sender, e) =>
            {
                DateTime startTime = TimeFormatter.ParseTime(m_dlsSchedule_IoT.StartTime);
                TimePickerDialog dialog = new TimePickerDialog(this, (s, ev) =>
                {
                    DateTime nTime = TimeFormatter.ParseTime(ev.HourOfDay.ToString("00") + ":" + ev.Minute.ToString("00"));
                    btn_stime.Text = nTime.ToString("HH:mm");
                }, startTime.Hour, startTime.Minute, true);

                dialog.Show();
            };

            DateTime etime = TimeFormatter.ParseTime(m_dlsSchedule_IoT.EndTime);
            Button btn_etime = FindViewById<Button>(Resource.Id.sched_endTime);
            btn_etime.Text = etime.ToString("HH:mm");
            btn_etime.Click += (sender, e) =>
            {
                DateTime endTime = TimeFormatter.ParseTime(m_dlsSchedule_IoT.EndTime);
                TimePickerDialog dialog = new TimePickerDialog(this, (s, ev) =>
                {
                    DateTime nTime = TimeFormatter.ParseTime(ev.HourOfDay.ToString("00") + ":" + ev.Minute.ToString("00"));
                    btn_etime.Text = nTime.ToString("HH:mm");
                }, endTime.Hour, endTime.Minute, true);
                dialog.Show();
            };

            TableRow trow_date = FindViewById<TableRow>(Resource.Id.SettingScheduleSetupDLoadEdit_Layout_DateRow);
            trow_date.Visibility = m_dlsSchedule_IoT.Recurring ? ViewStates.Gone : ViewStates.Visible;

            DateTime dateTime = DateTime.Now;
            if (m_dlsSchedule_IoT.ScheduleDate != null)
            {
                dateTime = TimeFormatter.ParseTime(m_dlsSchedule_IoT.ScheduleDate);
            }

            Button btn_date = FindViewById<Button>(Resource.Id.sched_date);
            btn_date.Text = dateTime.ToString("dd/MM/yyyy");
            btn_date.Click += (sender, e) =>
            {
                DateTime date = TimeFormatter.ParseTime(m_dlsSchedule_IoT.ScheduleDate);
                DatePickerDialog dialog = new DatePickerDialog(this, (s, ev) =>
                {
                    string dateString = (ev.DayOfMonth).ToString("00") + "/" + (ev.MonthOfYear + 1).ToString("00") + "/" + ev.Year;
                    btn_date.Text = dateString;
                }, date.Year, date.Month - 1, date.Day);

                dialog.Show();
            };
        }
        #endregion SETUP

        #region EVENTS
        /// <summary>
        /// The right button saves, so it reads OK; deleting is the delete row's button. Its text
        /// is set before base.OnCreate, which builds the two-button bar from it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            OverrideTextOnRight(GetString(Resource.String.common_ok));
            base.OnCreate(savedInstanceState);

            // The layout must be set before any FindViewById call below; before that, the lookups
            // find no views.
            SetContentView(Resource.Layout.SettingScheduleSetupDLoadScheduleEdit);

            try
            {
                Switch sw_recurring = FindViewById<Switch>(Resource.Id.SettingsScheduleSetupMode_Switch);
                sw_recurring.CheckedChange += (sender, e) =>
                {
                    // Hides the date row when recurring, since a date is only used for one-off
                    // windows; the flag itself is stored when the window is saved.
                    TableRow trow_date = FindViewById<TableRow>(Resource.Id.SettingScheduleSetupDLoadEdit_Layout_DateRow);
                    trow_date.Visibility = sw_recurring.Checked ? ViewStates.Gone : ViewStates.Visible;
                };

                Button btn_delete = FindViewById<Button>(Resource.Id.btn_delete_schedule);
                // Removes the entry at SelectedDLoadScheduleIndex from whichever load is selected,
                // so it needs an existing window to be under edit. Start hides the clear row when
                // the index is -1.
                btn_delete.Click += (sender, e) =>
                {
                    if (ConfigData.Instance.CurrentSelectedDLoad_Relay != null)
                    {
                        ConfigData.Instance.CurrentSelectedDLoad_Relay.ManualSchedules.RemoveAt(ConfigData.Instance.SelectedDLoadScheduleIndex);
                    }
                    else
                    {
                        ConfigData.Instance.CurrentSelectedDLoad_IoT.IoTDeviceSchedules.RemoveAt(ConfigData.Instance.SelectedDLoadScheduleIndex);
                    }

                    // Returns to the list, which no longer holds the removed entry.
                    Intent intent = new Intent(this, typeof(SettingScheduleSetupDLoadSchedules));
                    StartActivity(intent);
                };

                // Runs after the handlers are wired, so if setup changes the switch state,
                // CheckedChange runs for it too.
                Start();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = ex,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Method = nameof(OnCreate),
                        Class = nameof(SettingScheduleSetupDLoadScheduleEdit),
                        NameSpace = nameof(LorviTix)
                    }
                });

                MessageDialogHandler.ShowMessageWithOneButton
                    (GetString(Resource.String.err_global_title_bad_load_config),
                        GetString(Resource.String.err_global_msg_bad_dload_config),
                        GetString(Resource.String.btn_global_okay), () =>
                        {
                            Intent intent = new Intent(this, typeof(MainActivity));
                            StartActivity(intent);
                        }, true);

            }
        }

        /// <summary>
        /// Chooses the relay or IoT setup by the same test the save path uses, so the form and the
        /// save work on the same load's list. Failures are logged and shown in the same dialog,
        /// which leads to MainActivity.
        /// </summary>
        private void Start()
        {
            try
            {
                TableRow clearbutton_tablerow = FindViewById<TableRow>(Resource.Id.SettingScheduleSetupDLoadEdit_Layout_ClearRow);
                // The clear row appears only when an existing window is being edited, that is,
                // when the index is not -1.
                clearbutton_tablerow.Visibility = ConfigData.Instance.SelectedDLoadScheduleIndex != -1
                    ? ViewStates.Visible
                    : ViewStates.Gone;

                if (ConfigData.Instance.CurrentSelectedDLoad_Relay != null)
                {
                    SetupForRelaySchedule();
                }
                else
                {
                    SetupForIoTSchedule();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = ex,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Method = nameof(Start),
                        Class = nameof(SettingScheduleSetupDLoadScheduleEdit),
                        NameSpace = nameof(LorviTix)
                    }
                });

                MessageDialogHandler.ShowMessageWithOneButton
                    (GetString(Resource.String.err_global_title_bad_load_config),
                        GetString(Resource.String.err_global_msg_bad_dload_config),
                        GetString(Resource.String.btn_global_okay), () =>
                        {
                            Intent intent = new Intent(this, typeof(MainActivity));
                            StartActivity(intent);
                        }, true);
            }
        }
        #endregion EVENTS
    }
}
