using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Status;
using SeldeNex.App.Exceptions;

namespace LorviTix
{
    /// <summary>
    /// Shows the load picked on the device tab and opens its schedules. SelectedDLoadIndex counts
    /// relays first, then IoT devices offset by the relay count, as DeviceFragment sets it.
    /// </summary>
    [Activity(Label = "@string/setting_schedule_dload", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SettingScheduleSetupDLoadEdit : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PageWithList);

            try
            {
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
                        Class = nameof(SettingScheduleSetupDLoadEdit),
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
        /// Back always opens the main screen on the device tab.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.DEVICE_TAB;
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);

            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// The index is the position DeviceFragment found by ID in the configuration's load list,
        /// so the setting is taken from that list at the same position.
        /// </summary>
        private void Start()
        {
            int index = ConfigData.Instance.SelectedDLoadIndex;
            int relay_count = DLoadListHandler.GetRelayList().Count;
            string text;

            if (index < relay_count)
            {
                DispatchableLoadSetting relay = ConfigData.Instance.DeviceConfigs.DispatchableLoads[index];
                ConfigData.Instance.CurrentSelectedDLoad_Relay = relay;
                ConfigData.Instance.CurrentSelectedDLoad_IoT = null;
                text = $"{relay.Name} ({relay.Type})";
            }
            else
            {
                IoTDeviceSetting iot = ConfigData.Instance.DeviceConfigs.IoTDevices[index - relay_count];
                ConfigData.Instance.CurrentSelectedDLoad_Relay = null;
                ConfigData.Instance.CurrentSelectedDLoad_IoT = iot;
                text = $"{iot.Name} ({iot.Type})";
            }

            LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.layout_list_content);

            TextView tv_name = new TextView(this);
            tv_name.Text = text;
            layout.AddView(tv_name);

            Button btn_schedules = new Button(this);
            btn_schedules.Text = GetString(Resource.String.settingpinactivity_button_dload_sched);
            btn_schedules.Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(SettingScheduleSetupDLoadSchedules));
                StartActivity(intent);
            };
            layout.AddView(btn_schedules);
        }
    }
}
