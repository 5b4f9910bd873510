/*
 * Shows the inverter operation schedules from ConfigData as one button each, followed by an "Add
 * New" button. Loading first sorts the schedule list with ComparerInverterSchedule, then gives
 * each button its position in ConfigData's list. Tapping a schedule stores that position in
 * ConfigData.Instance.SelectedInverterModeIndex, and tapping "Add New" stores -1. Either tap then
 * opens the edit screen. The back button returns to the inverter mode screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SeldeNex;
using Quanotia_App;
using Android.Icu.Util;
using Android.Webkit;
using SeldeNex.App.AppData;

namespace LorviTix
{
    [Activity(
       Label = @"@string/setting_schedule_invertermodesch",
       ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    public class SettingScheduleSetupInverterModeSchedules : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.InverterModeSchedules);

            Start();
        }

        /// <summary>
        /// A loading failure logs the exception and shows a load failure alert whose confirm button
        /// opens the user settings screen.
        /// </summary>
        void Start()
        {
            try
            {
                LoadIMSchedules();
            }
            catch(Exception ex)
            {
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation { Method = "Start", Class = "SettingScheduleSetupInverterModeSchedules", NameSpace = "LorviTix" } });
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_DATA_LOAD), GetString(Resource.String.message_CONFIRM), () =>
                {
                    var intentSettingUserSettingActivity = new Intent(this, typeof(SettingUserSettingActivity));
                    StartActivity(intentSettingUserSettingActivity);
                }, is_cancelable: true);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Has no branches, so it always starts the inverter mode screen anew.
            var intentSetupInverterScheduleMaxRateNum = new Intent(this, typeof(SettingScheduleSetupInverterMode));
            StartActivity(intentSetupInverterScheduleMaxRateNum);

            return base.OnBackButtonPressed();
        }

        void LoadIMSchedules()
        {
            LinearLayout inverterModeSchedules = (LinearLayout)FindViewById(Resource.Id.invertermode_sch);

            var inv_schs = ConfigData.Instance.DeviceConfigs.InverterOperation.Schedules;
            // Sorting happens before the loop, so index i is the position that gets stored in
            // SelectedInverterModeIndex when that button is tapped.
            inv_schs.Sort(new ComparerInverterSchedule());

            for (int i = 0; i < inv_schs.Count; i++)
            {
                AddItem(inverterModeSchedules, ConfigData.Instance.DeviceConfigs.InverterOperation.Schedules[i], i);
            }

            // The add button is added last, after every schedule.
            AddNewButton(inverterModeSchedules, "Add New");
        }

        void AddItem(LinearLayout view, InverterSchedule inv_sch, int index)
        {
            Button btn = new Button(this);
            // A schedule dated before today counts as out of date; the time of day is not
            // compared.
            bool isOutOfDate = SeldeNex.App.Framework.Commons.TimeFormatter.ParseTime(inv_sch.ScheduleDate) < DateTime.Now.Date;
            // The recurring check comes first, so a recurring schedule with a past date is still
            // labelled recurring.
            string scheduleType = inv_sch.Recurring ? GetString(Resource.String.scheduleStatus_Recurring) : isOutOfDate ? GetString(Resource.String.scheduleStatus_OutOfDate) : GetString(Resource.String.scheduleStatus_Active);
            // Maps the stored mode to its display name by position, and an unknown mode shows the
            // first display entry.
            int inver_index = SeldeNex.App.Status.ListDataGenerator.Instance.GetInverterModeList_Schedule().IndexOf(inv_sch.Mode);
            string operation = SeldeNex.App.Status.ListDataGenerator.Instance.GetInverterModeDisplayList_Schedule()[inver_index >= 0 ? inver_index : 0];
            // Shows start and end as stored, then the display mode and the status label.
            btn.Text = $"{inv_sch.StartTime} -> {inv_sch.EndTime} : {operation} ({scheduleType})";
            btn.SetBackgroundColor(Color.White);
            // Recurring or current schedules are red; only a non-recurring past schedule turns
            // gray.
            btn.SetTextColor(inv_sch.Recurring || isOutOfDate == false ? Color.Red : Color.Gray);
            btn.Gravity = GravityFlags.CenterVertical;
            btn.Click += delegate
            {
                // The handler keeps this button's own index from AddItem's parameter.
                ConfigData.Instance.SelectedInverterModeIndex = index;

                var intentEditInverterModeSchedule = new Intent(this, typeof(SettingScheduleSetupInverterModeScheduleEdit));
                StartActivity(intentEditInverterModeSchedule);
            };
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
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
                // -1 can never be a list position, unlike every index AddItem stores.
                ConfigData.Instance.SelectedInverterModeIndex = -1;

                var intentEditIMSchedule = new Intent(this, typeof(SettingScheduleSetupInverterModeScheduleEdit));
                StartActivity(intentEditIMSchedule);
            };
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            // A top margin of 5, against 1 for the schedule buttons, sets this button apart.
            layoutParams.SetMargins(0, 5, 0, 0);
            btn.LayoutParameters = layoutParams;

            view.AddView(btn);
        }
    }
}
