using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Status;
using SeldeNex.App.Exceptions;
using SeldeNex.App.Framework.Network;
using SeldeNex.SocketConnections;

namespace LorviTix
{
    /// <summary>
    /// Shows the load picked on the device tab, its type and the way to its schedules; the right
    /// button stores the type and sends the device configuration, with the load's schedules, back
    /// to the device. SelectedDLoadIndex counts relays first, then IoT devices offset by the relay
    /// count, as DeviceFragment sets it.
    /// </summary>
    [Activity(Label = "@string/setting_schedule_dload", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SettingScheduleSetupDLoadEdit : ActivityWithTwoButtons
    {
        private Spinner m_spinnerType;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            OverrideTextOnRight(GetString(Resource.String.common_sync_schedule));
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
        /// Previous always opens the main screen on the device tab, which reads the configuration
        /// from the device again.
        /// </summary>
        protected override void OnPreButtonPressed()
        {
            base.OnPreButtonPressed();
            ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.DEVICE_TAB;
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Stores the picked type on the load, then sends the configuration the way it was read
        /// (the web API or the device's socket), as the user settings screen does.
        /// </summary>
        protected override void OnNextButtonPressed()
        {
            base.OnNextButtonPressed();
            StoreType();

            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.dred_wait_push_config), GetString(Resource.String.common_processing), false, null);
            ConfigData.Instance.DeviceConfigs.DateTimeUpdated = ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.GetDateTimeUpdated_DeviceConfig();

            System.Threading.Tasks.Task.Run(async () =>
            {
                bool succ = false;
                try
                {
                    if (ConfigData.Instance.ApplyDeviceConfigToAPI)
                    {
                        succ = await NetworkConnect.ContactWebAPI(NetworkConnect.APIType.SetDeviceControlInfo_Manual, new NetworkConnect.WebAPIRequest()
                        {
                            SerialNumber = ConfigData.Instance.WebAPISyncSN,
                            Username = ConfigData.Instance.CloudUsername,
                            DeviceConfig = ConfigData.Instance.DeviceConfigs
                        }) != null;
                    }
                    else
                    {
                        SocketConnectionMessage received_data = SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
                            new SocketConnectionMessage() { CMD = SocketConnectionCMD.SetDeviceConfiguration_Req, DeviceConfiguration = ConfigData.Instance.DeviceConfigs });
                        succ = received_data.CMD == SocketConnectionCMD.SetDeviceConfiguration_Res_S;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.HandleException(new ExceptionProperties { ThrownException = ex, ExceptionLocation = new ExceptionLocation { Method = nameof(OnNextButtonPressed), Class = nameof(SettingScheduleSetupDLoadEdit), NameSpace = nameof(LorviTix) } });
                }

                new Handler(Looper.MainLooper).Post(() =>
                {
                    dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.dred_push_config),
                        GetString(succ ? Resource.String.dred_success_push_config : Resource.String.dred_failed_push_config), GetString(Resource.String.common_ok), null, true);
                });
            });
        }

        private void StoreType()
        {
            string type = (string)m_spinnerType.SelectedItem;
            if (ConfigData.Instance.CurrentSelectedDLoad_Relay != null)
            {
                ConfigData.Instance.CurrentSelectedDLoad_Relay.Type = type;
            }
            else
            {
                ConfigData.Instance.CurrentSelectedDLoad_IoT.Type = type;
            }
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

            // The types the device takes for this kind of load; a type outside them (as read from
            // the device) is kept as the first entry, so sending does not change it.
            List<string> types = new List<string>(index < relay_count ? ListDataGenerator.Instance.GetDloadTypeList_Relay() : ListDataGenerator.Instance.GetDloadTypeList_IoTDevice());
            string current_type = index < relay_count ? ConfigData.Instance.CurrentSelectedDLoad_Relay.Type : ConfigData.Instance.CurrentSelectedDLoad_IoT.Type;
            if (!types.Contains(current_type))
            {
                types.Insert(0, current_type);
            }
            m_spinnerType = new Spinner(this) { Id = Resource.Id.spinner_dload_type };
            var adapterType = new ArrayAdapter(this, Resource.Layout.SpinnerItemLayoutPlain, types);
            adapterType.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            m_spinnerType.Adapter = adapterType;
            m_spinnerType.SetSelection(types.IndexOf(current_type));
            layout.AddView(m_spinnerType);

            Button btn_schedules = new Button(this);
            btn_schedules.Text = GetString(Resource.String.settingpinactivity_button_dload_sched);
            btn_schedules.Click += (sender, e) =>
            {
                // The picked type is kept for the screen that opens again after the schedules,
                // as the inverter mode screen keeps its mode.
                StoreType();
                Intent intent = new Intent(this, typeof(SettingScheduleSetupDLoadSchedules));
                StartActivity(intent);
            };
            layout.AddView(btn_schedules);

            if (ConfigData.Instance.CurrentSelectedDLoad_IoT != null)
            {
                Button btn_iot_name = new Button(this);
                btn_iot_name.Text = GetString(Resource.String.setting_iot_setup);
                btn_iot_name.Click += (sender, e) => StartActivity(new Intent(this, typeof(SettingIoTNameSetupActivity)));
                layout.AddView(btn_iot_name);
            }
        }
    }
}
