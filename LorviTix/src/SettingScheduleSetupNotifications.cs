using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SeldeNex;
using SeldeNex.App.AppData;

namespace LorviTix
{
    /// <summary>
    /// One switch per notification rule. The switches edit the setting of that rule in the stored
    /// device configuration; the user settings screen sends it to the device.
    /// </summary>
    [Activity(
       Label = @"@string/setting_schedule_notifications",
       ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    public class SettingScheduleSetupNotifications : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PageWithList);

            try
            {
                LoadNotifications();
            }
            catch(Exception ex)
            {
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation { Method = "OnCreate", Class = "SettingScheduleSetupNotifications", NameSpace = "LorviTix" } });
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_DATA_LOAD), GetString(Resource.String.message_CONFIRM), () =>
                {
                    var intentSettingUserSettingActivity = new Intent(this, typeof(SettingUserSettingActivity));
                    StartActivity(intentSettingUserSettingActivity);
                }, true);
            }
        }

        /// <summary>
        /// Pressing back always opens the user settings screen.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            var intentSettingUserSettingActivity = new Intent(this, typeof(SettingUserSettingActivity));
            StartActivity(intentSettingUserSettingActivity);

            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// A rule without a setting in the configuration shows off; its setting is added the first
        /// time its switch changes.
        /// </summary>
        void LoadNotifications()
        {
            LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.layout_list_content);
            var notifications = ConfigData.Instance.DeviceConfigs.Notifications;

            foreach (DeviceConfiguration.IOTRule_Notification rule in Enum.GetValues(typeof(DeviceConfiguration.IOTRule_Notification)))
            {
                NotificationSetting setting = notifications.FirstOrDefault(n => n.RuleId == (int)rule);

                Switch sw = new Switch(this);
                sw.Text = rule.ToString();
                sw.Checked = setting != null && setting.Enabled;
                sw.CheckedChange += (sender, e) =>
                {
                    if (setting == null)
                    {
                        setting = new NotificationSetting { RuleId = (int)rule };
                        notifications.Add(setting);
                    }
                    setting.Enabled = e.IsChecked;
                };
                layout.AddView(sw);
            }
        }
    }
}
