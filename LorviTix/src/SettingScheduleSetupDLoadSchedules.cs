/*
 * Fills a list screen with one button per time window of the DLoad selected in ConfigData, then
 * adds a final button for a new window. LoadDLoadSchedules reads the relay's ManualSchedules when
 * a relay is selected, and the IoT load's IoTDeviceSchedules otherwise. It sorts that list and
 * passes each entry, with its position, to AddItem. Before opening the schedule edit screen, every
 * button stores a value in ConfigData.SelectedDLoadScheduleIndex: the entry's position for an
 * existing window, or -1 for the add button. Any exception while building the list is logged, and
 * the user is sent back to the main screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Exceptions;

namespace LorviTix
{
    /// <summary>
    /// Lists the time windows of the selected load (relay or IoT) as buttons and adds a button
    /// that creates a new window.
    /// </summary>
    [Activity(
       Label = @"@string/settingpinactivity_button_dload_sched",
       ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    public class SettingScheduleSetupDLoadSchedules : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.InverterModeSchedules);

            Start();
        }

        void Start()
        {
            try
            {
                // If neither a relay nor an IoT load is selected, reading the IoT schedules throws
                // here and the user gets the dialog below.
                LoadDLoadSchedules();
            }
            catch(Exception ex)
            {
                ExceptionHandler.HandleException(new ExceptionProperties { ThrownException = ex, ExceptionLocation = new ExceptionLocation { Method = "Start", Class = "SettingScheduleSetupDLoadSchedules", NameSpace = "LorviTix" } });
                // The dialog's one button opens the main screen instead of leaving the user on a
                // list that could not be built.
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.err_global_title_bad_load_config), GetString(Resource.String.err_global_msg_bad_dload_config), GetString(Resource.String.btn_global_okay), () =>
                {
                    var intentMainActivity = new Intent(this, typeof(MainActivity));
                    StartActivity(intentMainActivity);
                }, true);
            }
        }

        /// <summary>
        /// Pressing back always opens the load screen, not the previous screen in the stack.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            var intentSetupDLoadEdit = new Intent(this, typeof(SettingScheduleSetupDLoadEdit));
            StartActivity(intentSetupDLoadEdit);

            return base.OnBackButtonPressed();
        }

        void LoadDLoadSchedules()
        {
            LinearLayout dloadSchedules = (LinearLayout)FindViewById(Resource.Id.invertermode_sch);

            if (ConfigData.Instance.CurrentSelectedDLoad_Relay != null)
            {
                var relay_schs = ConfigData.Instance.CurrentSelectedDLoad_Relay.ManualSchedules;
                // Sort reorders the list held in the configuration itself, so the index i passed
                // below is the entry's position in that sorted list, and that is the value
                // SelectedDLoadScheduleIndex records.
                relay_schs.Sort(new ComparerDispatchableLoad_Relay());

                for (int i = 0; i < relay_schs.Count; i++)
                {
                    AddItem(dloadSchedules, relay_schs[i], i);
                }
            }
            else
            {
                var iot_schs = ConfigData.Instance.CurrentSelectedDLoad_IoT.IoTDeviceSchedules;
                iot_schs.Sort(new ComparerDispatchableLoad_IoT());

                for (int i = 0; i < iot_schs.Count; i++)
                {
                    AddItem(dloadSchedules, iot_schs[i], i);
                }
            }

            // Added after the loop, so it is the last button and still appears when the load has
            // no windows.
            AddNewButton(dloadSchedules, "Add New");
        }

        void AddItem(LinearLayout view, BaseSchedule sch, int index)
        {
            Button btn = new Button(this);
            // Same rule as the inverter mode list: recurring wins, then a date before today is out
            // of date.
            bool isOutOfDate = SeldeNex.App.Framework.Commons.TimeFormatter.ParseTime(sch.ScheduleDate) < DateTime.Now.Date;
            // Example: a one-off window dated yesterday reads out of date and gets gray text. A
            // one-off window dated today is not before today's midnight, so it reads active and is
            // red. A recurring window reads recurring and is red whatever its date.
            string scheduleType = sch.Recurring ? GetString(Resource.String.scheduleStatus_Recurring) : isOutOfDate ? GetString(Resource.String.scheduleStatus_OutOfDate) : GetString(Resource.String.scheduleStatus_Active);
            btn.Text = $"{sch.StartTime} -> {sch.EndTime} ({scheduleType})";
            btn.SetBackgroundColor(Color.White);
            btn.SetTextColor(sch.Recurring || isOutOfDate == false ? Color.Red : Color.Gray);
            btn.Gravity = GravityFlags.CenterVertical;
            btn.Click += delegate
            {
                // index is captured separately for each button, so each click selects its own
                // window.
                ConfigData.Instance.SelectedDLoadScheduleIndex = index;

                var intentEditDLoadSchedule = new Intent(this, typeof(SettingScheduleSetupDLoadScheduleEdit));
                StartActivity(intentEditDLoadSchedule);
            };
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            // A 1 px gap between entries, against 5 px above the add button, keeps the add button
            // set apart.
            layoutParams.SetMargins(0, 1, 0, 0);
            btn.LayoutParameters = layoutParams;

            view.AddView(btn);
        }
        void AddNewButton(LinearLayout view, string text)
        {
            Button btn = new Button(this);
            btn.Text = text;
            btn.SetBackgroundColor(Color.White);
            btn.SetTextColor(Color.Red);
            btn.Gravity = GravityFlags.Center;
            btn.Click += delegate
            {
                // -1 is not a list position, which marks this as a new window rather than one of
                // the entries above.
                ConfigData.Instance.SelectedDLoadScheduleIndex = -1;

                var intentEditDLoadSchedule = new Intent(this, typeof(SettingScheduleSetupDLoadScheduleEdit));
                StartActivity(intentEditDLoadSchedule);
            };
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            layoutParams.SetMargins(0, 5, 0, 0);
            btn.LayoutParameters = layoutParams;

            view.AddView(btn);
        }
    }
}
