/*
 * The device tab: when it starts with a pending sync flag, it shows a wait dialog and fetches the
 * device configuration, either over a socket (direct connect) or from the cloud web API. It stores
 * that configuration in the shared ConfigData singleton, then refreshes the relay and IoT device
 * lists and rebuilds one button per load. Socket and API results arrive in callbacks, so dialog
 * and view changes are posted to the main looper. The wait dialog is passed down the chain, and
 * the success and failure paths shown dismiss it when they finish. Failures show a warning or
 * switch the main activity to the status tab. Each load button records a selection index, relays
 * first and then IoT devices, before it opens the edit screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

using SeldeNex;
using SeldeNex.App;
using SeldeNex.App.AppData;
using SeldeNex.App.Exceptions;
using SeldeNex.App.Framework.BluetoothLE;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.DataTransmission.SystemCommand;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;
using MobileCoreServices.App.Framework.Platforms;
using ObviVex.App.Framework.Commons;
using Newtonsoft.Json;
using MobileCoreServices.App.Framework;

namespace LorviTix
{
    public class DeviceFragment : Fragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment machinery adds the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.tab_device, container, false);
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Records this tab as the visible one in the shared config before any sync starts.
            ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.DEVICE_TAB;

            if (ConfigData.Instance.NeedToSyncDeviceConfig)
            {
                // The flag is cleared before the sync begins, so a later OnStart during or after
                // this sync does not start another one.
                ConfigData.Instance.NeedToSyncDeviceConfig = false;
                SyncDeviceConfig();
            }
        }

        /// <summary>
        /// Rebuilds the load list from scratch: it clears the container, then adds every relay,
        /// then every IoT device. Relays must come first because IoT buttons compute their
        /// selection index by adding the relay count. The name and ID lists are paired by position,
        /// and each loop runs over the name count.
        /// </summary>
        private void ProcessAllDloads()
        {
            try
            {
                LinearLayout ly_device_connection = Activity.FindViewById<LinearLayout>(Resource.Id.ly_device_connection);
                // Without this clear, each refresh would append a second copy of every button.
                ly_device_connection.RemoveAllViews();

                List<string> relay_names = DLoadListHandler.GetRelayList();
                List<string> relay_ids = DLoadListHandler.GetRelayIDList();

                for (int index = 0; index < relay_names.Count; index++)
                {
                    AddItem_Relay(ly_device_connection, relay_ids[index], relay_names[index]);
                }

                List<string> iot_device_names = DLoadListHandler.GetIoTDeviceList();
                List<string> iot_device_ids = DLoadListHandler.GetIoTDeviceIDList();

                for (int index = 0; index < iot_device_names.Count; index++)
                {
                    // AddItem_IoT takes the name before the ID, the reverse of AddItem_Relay, and
                    // the arguments here follow that order.
                    AddItem_IoT(ly_device_connection, iot_device_names[index], iot_device_ids[index]);
                }
            }
            catch (Exception e)
            {
                // Any exception, such as an ID list shorter than its name list, is reported here,
                // and the container keeps the buttons added before the failure.
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = e,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Method = "ProcessAllDloads",
                        Class = "DeviceFragment",
                        NameSpace = "LorviTix"
                    }
                });
            }
        }

        /// <summary>
        /// Refreshes the relay list, the IoT list and the compatibility information from a fresh
        /// SystemStatus, then dismisses the given dialog and rebuilds the buttons.
        /// ApplyDeviceConfigToAPI selects the source. It is true after an API sync, which reads
        /// status through HardwareStatusHandler. It is false after a direct-connect sync, which
        /// asks the server over the socket with GETTING_FUNCTION_AVAILABLE.
        /// </summary>
        private void RefreshAdditionalInformation(AlertDialog dialog)
        {
            if (ConfigData.Instance.ApplyDeviceConfigToAPI)
            {
                HardwareStatusHandler.Instance.WorkWithReadyStatus((SystemStatus status) =>
                {
                    try
                    {
                        // Both lists are updated before ProcessAllDloads reads them on the main
                        // thread.
                        DLoadListHandler.UpdateRelayList(status);
                        DLoadListHandler.UpdateIoTDeviceList(status);

                        CompatibilityHandler.Instance.SyncSystemInformation(status);

                        // The dismiss and rebuild touch views, so they are posted to the main
                        // looper rather than run in the status callback.
                        new Handler(Looper.MainLooper).Post(() => {
                            dialog.Dismiss();
                            ProcessAllDloads();
                        });
                    }
                    catch (Exception e)
                    {
                        ExceptionHandler.HandleException(new ExceptionProperties
                        {
                            ThrownException = e,
                            ExceptionLocation = new ExceptionLocation
                            {
                                Method = "RefreshAdditionalInformation",
                                Class = "SettingUserSettingActivity",
                                NameSpace = "LorviTix"
                            }
                        });

                        // On failure the dialog is dismissed and the relay schedule button's
                        // caption is set to the settingpinactivity_button_dload_sched string; the
                        // load list is not rebuilt.
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            dialog.Dismiss();
                            Button btn_relay_sched = Activity.FindViewById<Button>(Resource.Id.btn_settings_setup_relay_sched);
                            btn_relay_sched.Text = GetString(Resource.String.settingpinactivity_button_dload_sched);
                        });
                    }
                });
            }
            ////TCP
            else
            {
                SocketConnectionHandler.ConnectToSocket(
                    ipaddress: ConfigData.Instance.ServerIP,
                    port: ConfigData.Instance.ServerPort,
                    message: new SocketConnectionMessage
                    {
                        CMD = SocketConnectionCMD.GETTING_FUNCTION_AVAILABLE
                    },
                    cb_succ: (SocketConnectionMessage r) =>
                    {
                        // The socket reply carries the SystemStatus, which goes through the same
                        // update order as the API branch.
                        SystemStatus received_status = r.SystemStatus;

                        DLoadListHandler.UpdateRelayList(received_status);
                        DLoadListHandler.UpdateIoTDeviceList(received_status);

                        CompatibilityHandler.Instance.SyncSystemInformation(received_status);

                        new Handler(Looper.MainLooper).Post(() => {
                            dialog.Dismiss();
                            ProcessAllDloads();
                        });
                    },
                    cb_ex: (Exception e) =>
                    {
                        // If the socket call fails, the wait dialog is dismissed and a warning is
                        // shown; its OK button selects the status tab.
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            dialog.Dismiss();
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.alert_dialog_warning),
                                GetString(Resource.String.messagedialog_inst_password_not_set_message), GetString(Resource.String.alert_dialog_ok),
                                () =>
                                {
                                    MainActivity main_activity = (Activity as MainActivity);
                                    ActionBar.Tab tab_status = main_activity.ActionBar.GetTabAt((int)ConfigData.TabOrder.STATUS_TAB);
                                    main_activity.ActionBar.SelectTab(tab_status);
                                }, true);
                        });
                    });
            }
        }

        /// <summary>
        /// Shows a wait dialog, then chooses a configuration source inside a thread-pool task.
        /// Direct connect is used when ShouldUseDirectConnect is set. Otherwise the web API is used
        /// when the user has WEB_API access. Otherwise there is no source: the dialog is dismissed
        /// and a warning leads to the status tab.
        /// </summary>
        private async void SyncDeviceConfig()
        {
            AlertDialog alert_dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.android_after_scan_loading_device_config),
                GetString(Resource.String.android_after_scan_loading_device_config_wait), false);

            await Task.Run(() =>
            {
                ////Direct connect
                if (ConfigData.Instance.ShouldUseDirectConnect)
                {
                    SyncDeviceConfigFromDirectConnect(alert_dialog);
                }
                ////Cloud connect with API server first priority
                else if (ConfigData.Instance.DoesUserHasAccess(AccessToFunction.WEB_API))
                {
                    // SyncDeviceConfigFromAPI is async void, so the task completes at that
                    // method's first await and the rest of the API sync continues on its own.
                    SyncDeviceConfigFromAPI(alert_dialog);
                }
                ////Cloud connect with TCP
                else
                {
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // Any exception while dismissing or showing the dialog here is discarded.
                        try
                        {
                            alert_dialog.Dismiss();
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.alert_dialog_warning),
                                GetString(Resource.String.messagedialog_inst_sys_no_state_message), GetString(Resource.String.alert_dialog_ok),
                             () => {
                                 MainActivity main_activity = (Activity as MainActivity);
                                 ActionBar.Tab tab_status = main_activity.ActionBar.GetTabAt((int)ConfigData.TabOrder.STATUS_TAB);
                                 main_activity.ActionBar.SelectTab(tab_status);
                             }, true);
                        }
                        catch
                        {

                        }
                    });
                }
            });
        }
        /// <summary>
        /// Copies IsIOTHubAccessable into a local variable through WorkWithReadyStatus. That
        /// variable stays false unless the callback has run before the check below. The first
        /// branch syncs and then refreshes. The second branch, taken when the hub is unreachable
        /// and NeedToShowNoCloudSchedule is set, asks the user to confirm before refreshing. Both
        /// branches clear ApplyDeviceConfigToAPI so that RefreshAdditionalInformation takes its
        /// socket path.
        /// </summary>
        private void SyncDeviceConfigFromDirectConnect(AlertDialog sync_dialog)
        {
            bool connected_to_iot_hub = false;
            HardwareStatusHandler.Instance.WorkWithReadyStatus((SystemStatus status) =>
            {
                connected_to_iot_hub = status.ConnectionStatus.IsIOTHubAccessable;
            });

            if (connected_to_iot_hub || !ConfigData.Instance.NeedToShowNoCloudSchedule)
            {
                StartSyncingDeviceConfigFromDirectConnect((bool succ) =>
                {
                    ConfigData.Instance.ApplyDeviceConfigToAPI = false;
                    if (succ)
                    {
                        RefreshAdditionalInformation(sync_dialog);
                        return;
                    }

                    // On failure, StartSyncingDeviceConfigFromDirectConnect has already posted its
                    // warning, so only the wait dialog is closed here.
                    sync_dialog.Dismiss();
                });
            }
            else
            {
                StartSyncingDeviceConfigFromDirectConnect((bool succ) =>
                {
                    ConfigData.Instance.ApplyDeviceConfigToAPI = false;
                    if (succ)
                    {
                        // The notice flag is cleared before the choice. Cancel sets it back to
                        // true, so only OK leaves it cleared and the question is not asked again.
                        ConfigData.Instance.NeedToShowNoCloudSchedule = false;

                        // OK refreshes the lists, which dismisses the wait dialog. Cancel
                        // dismisses it directly and switches to the status tab.
                        MessageDialogHandler.ShowMessageWithTwoButtons(GetString(Resource.String.messagedialog_inst_configfromswitch_null_title),
                            GetString(Resource.String.messagedialog_inst_configfromswitch_null_message), GetString(Resource.String.alert_dialog_ok),
                            GetString(Resource.String.alert_dialog_cancel), false,
                            () => { RefreshAdditionalInformation(sync_dialog); },
                            () => {
                                sync_dialog.Dismiss();
                                MainActivity main_activity = (Activity as MainActivity);
                                ActionBar.Tab tab_status = main_activity.ActionBar.GetTabAt((int)ConfigData.TabOrder.STATUS_TAB);
                                main_activity.ActionBar.SelectTab(tab_status);

                                ConfigData.Instance.NeedToShowNoCloudSchedule = true;
                            });

                        return;
                    }

                    sync_dialog.Dismiss();
                });
            }
        }
        /// <summary>
        /// Sends GETTING_DEVICE_CONFIG to the configured server. On success it stores the reply's
        /// DeviceConfiguration and then calls dismiss_action(true). On failure it calls
        /// dismiss_action(false) and shows a warning that leads to the status tab. Both outcomes
        /// run on the main looper, and a null dismiss_action is skipped.
        /// </summary>
        private void StartSyncingDeviceConfigFromDirectConnect(Action<bool> dismiss_action)
        {
            SocketConnectionHandler.ConnectToSocket(
                ipaddress: ConfigData.Instance.ServerIP,
                port: ConfigData.Instance.ServerPort,
                message: new SocketConnectionMessage
                {
                    CMD = SocketConnectionCMD.GETTING_DEVICE_CONFIG
                },
                cb_succ: (SocketConnectionMessage respond) =>
                {
                    new Handler(Looper.MainLooper).Post(() => {
                        // The configuration is stored before the callback runs, so a refresh
                        // started by the callback already sees the new loads.
                        ProcessReceivedDeviceConfig(respond.DeviceConfiguration);

                        dismiss_action?.Invoke(true);
                    });
                },
                cb_ex: (Exception e) =>
                {
                    new Handler(Looper.MainLooper).Post(() => {
                        // The callback runs before the warning appears, so the caller closes the
                        // wait dialog first.
                        dismiss_action?.Invoke(false);
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.alert_dialog_warning),
                            GetString(Resource.String.messagedialog_inst_password_not_set_message), GetString(Resource.String.alert_dialog_ok),
                        () => {
                            MainActivity main_activity = (Activity as MainActivity);
                            ActionBar.Tab tab_status = main_activity.ActionBar.GetTabAt((int)ConfigData.TabOrder.STATUS_TAB);
                            main_activity.ActionBar.SelectTab(tab_status);
                        }, true);
                    });
                });
        }
        /// <summary>
        /// Fails fast when CanTalkToWebAPI is false: it dismisses the dialog and shows a
        /// no-internet warning. Otherwise it queries the CLOUD API with the cloud username and the
        /// sync serial number. A null reply dismisses the dialog and switches to the status tab
        /// without a message.
        /// </summary>
        private async void SyncDeviceConfigFromAPI(AlertDialog sync_dialog)
        {
            if (!ConfigData.Instance.CanTalkToWebAPI)
            {
                new Handler(Looper.MainLooper).Post(() => {
                    sync_dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.alert_dialog_warning),
                        GetString(Resource.String.messagedialog_inst_sync_fail_no_internet), GetString(Resource.String.alert_dialog_ok),
            () => {
                MainActivity main_activity = (Activity as MainActivity);
                ActionBar.Tab tab_status = main_activity.ActionBar.GetTabAt((int)ConfigData.TabOrder.STATUS_TAB);
                main_activity.ActionBar.SelectTab(tab_status);
            }, true);
                });
                return;
            }

            var received_data = await NetworkConnect.ContactWebAPI(NetworkConnect.APIType.CLOUD, new NetworkConnect.WebAPIRequest
            {
                Username = ConfigData.Instance.CloudUsername,
                SerialNumber = ConfigData.Instance.WebAPISyncSN
            });

            if (received_data != null)
            {
                new Handler(Looper.MainLooper).Post(() => {
                    ProcessReceivedDeviceConfig(received_data.ProductDeviceControlInfo.ProductDeviceControlInfo);
                    // Set before the refresh so that RefreshAdditionalInformation takes its
                    // HardwareStatusHandler branch.
                    ConfigData.Instance.ApplyDeviceConfigToAPI = true;
                    RefreshAdditionalInformation(sync_dialog);
                });
            }
            else
            {
                new Handler(Looper.MainLooper).Post(() => {
                    sync_dialog.Dismiss();
                MainActivity main_activity = (Activity as MainActivity);
                ActionBar.Tab tab_status = main_activity.ActionBar.GetTabAt((int)ConfigData.TabOrder.STATUS_TAB);
                main_activity.ActionBar.SelectTab(tab_status);
                } );
            }
        }

        /// <summary>
        /// Parses the JSON text with Newtonsoft into a DeviceConfiguration. Malformed JSON throws
        /// here, outside the try in the overload below.
        /// </summary>
        private void ProcessReceivedDeviceConfig(String data)
        {
            DeviceConfiguration config = JsonConvert.DeserializeObject<DeviceConfiguration>(data);
            ProcessReceivedDeviceConfig(config);
        }

        /// <summary>
        /// Replaces the shared DeviceConfigs with the incoming object. Any exception is reported,
        /// and a warning is shown whose OK button selects the status tab.
        /// </summary>
        private void ProcessReceivedDeviceConfig(DeviceConfiguration incoming_config)
        {
            try
            {
                ConfigData.Instance.DeviceConfigs = incoming_config;
                // The time zone always comes from this device's local zone, overwriting whatever
                // the source sent.
                ConfigData.Instance.DeviceConfigs.TimeZoneId = TimeZoneInfo.Local.Id;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = e,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Method = "ProcessReceivedDeviceConfig",
                        Class = "DeviceFragment",
                        NameSpace = "LorviTix"
                    }
                });

                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.alert_dialog_warning),
                   GetString(Resource.String.messagedialog_inst_config_no_state_message), GetString(Resource.String.alert_dialog_ok),
                () => {
                    MainActivity main_activity = (Activity as MainActivity);
                    ActionBar.Tab tab_status = main_activity.ActionBar.GetTabAt((int)ConfigData.TabOrder.STATUS_TAB);
                    main_activity.ActionBar.SelectTab(tab_status);
                }, true);
            }
        }


        /// <summary>
        /// Finds the first DispatchableLoads entry whose ID equals id and renames it to the current
        /// list name. If none matches, a new entry with the undefined type string is appended. It
        /// then adds a button that, when clicked, stores the entry's position as SelectedDLoadIndex
        /// and opens the edit screen. Example: with loads [A, B] and an unknown id, a new entry is
        /// added at index 2 and labelled "name (undefined)".
        /// </summary>
        private void AddItem_Relay(LinearLayout view, string id, string name)
        {
            int index;
            try
            {

                bool flagFound = false;
                DispatchableLoadSetting dload = null;

                var config = ConfigData.Instance.DeviceConfigs.DispatchableLoads;
                index = -1;

                for (int i = 0; i < config.Count; i++)
                {
                    if (config[i].ID.Equals(id))
                    {
                        index = i;
                        flagFound = true;
                        dload = config[i];
                        // The stored entry is changed in place, so the shared configuration takes
                        // the name from the relay list.
                        dload.Name = name;
                        break;
                    }
                }

                //Undefined => Create new one
                if (!flagFound)
                {
                    dload = new DispatchableLoadSetting();

                    dload.Name = name;
                    dload.ID = id;


                    dload.Type = GetString(Resource.String.uc_str_dload_undefined);
                    // Adding the entry to the shared list means later rebuilds find it by ID
                    // instead of creating it again.
                    config.Add(dload);

                    index = config.Count - 1;

                }

                Button btn_dload = new Button(Activity);
                // A new entry already has the undefined type, so both arms of the condition give
                // the same label for it.
                btn_dload.Text = $"{dload.Name} ({(flagFound ? dload.Type : GetString(Resource.String.uc_str_dload_undefined))})";
                btn_dload.SetBackgroundColor(Android.Graphics.Color.White);
                btn_dload.SetTextColor(Android.Graphics.Color.Red);
                btn_dload.Gravity = GravityFlags.CenterVertical;
                btn_dload.Click += (object sender, EventArgs e) =>
                {
                    // The index is captured when the button is built and stays valid only until
                    // the configuration list changes.
                    ConfigData.Instance.SelectedDLoadIndex = index;

                    Intent intent = new Intent(Activity, typeof(SettingScheduleSetupDLoadEdit));
                    StartActivity(intent);
                };

                LinearLayout.LayoutParams layoutparams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                // Margins are in pixels; the 1-pixel top gap separates stacked buttons.
                layoutparams.SetMargins(0, 1, 0, 0);
                btn_dload.LayoutParameters = layoutparams;
                view.AddView(btn_dload);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = e,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Method = "AddItem_Relay",
                        Class = "DeviceFragment",
                        NameSpace = "LorviTix"
                    }
                });
            }
        }
        /// <summary>
        /// Same lookup, append and button logic as AddItem_Relay, but on the IoTDevices list and
        /// with the name before the ID in the parameters.
        /// </summary>
        private void AddItem_IoT(LinearLayout view, string name, string id)
        {
            int index;
            try
            {

                bool flagFound = false;
                IoTDeviceSetting dload = null;

                var config = ConfigData.Instance.DeviceConfigs.IoTDevices;
                index = -1;

                for (int i = 0; i < config.Count; i++)
                {
                    if (config[i].ID.Equals(id))
                    {
                        index = i;
                        flagFound = true;
                        dload = config[i];
                        dload.Name = name;
                        break;
                    }
                }

                //Undefined => Create new one
                if (!flagFound)
                {
                    dload = new IoTDeviceSetting();

                    dload.Name = name;
                    dload.ID = id;


                    dload.Type = GetString(Resource.String.uc_str_dload_undefined);
                    config.Add(dload);

                    index = config.Count - 1;

                }

                Button btn_dload = new Button(Activity);
                btn_dload.Text = $"{dload.Name} ({(flagFound ? dload.Type : GetString(Resource.String.uc_str_dload_undefined))})";
                btn_dload.SetBackgroundColor(Android.Graphics.Color.White);
                btn_dload.SetTextColor(Android.Graphics.Color.Red);
                btn_dload.Gravity = GravityFlags.CenterVertical;
                btn_dload.Click += (object sender, EventArgs e) =>
                {
                    // IoT selections come after all relays. Example: with 3 relays, the IoT device
                    // at position 1 stores index 4. The relay count is read when the button is
                    // clicked.
                    ConfigData.Instance.SelectedDLoadIndex = index + DLoadListHandler.GetRelayList().Count;

                    Intent intent = new Intent(Activity, typeof(SettingScheduleSetupDLoadEdit));
                    StartActivity(intent);
                };

                LinearLayout.LayoutParams layoutparams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                layoutparams.SetMargins(0, 1, 0, 0);
                btn_dload.LayoutParameters = layoutparams;
                view.AddView(btn_dload);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = e,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Method = "AddItem_Relay",
                        Class = "DeviceFragment",
                        NameSpace = "LorviTix"
                    }
                });
            }
        }
    }
}
