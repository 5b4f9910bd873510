/*
 * Lets the user open the inverter-mode, notification and PIN screens, and keeps the device
 * configuration in step between the app and the system. On open, Start fetches the configuration
 * when ConfigData marks it as stale. It uses a socket in direct-connect mode and the web API
 * otherwise, and ProcessReceivedDeviceConfig stores the result in ConfigData. The fetch route sets
 * ApplyDeviceConfigToAPI, which the Next button reads later to push the edited configuration back
 * by the same route. Network work runs off the UI thread, and the dialogs and screen changes that
 * follow it are posted to the main looper.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.BLE;
using Android.BLE.Commands;
using Android.BLE.Extensions;

using SSH_Lib_Android.REDSSH2_DotNet_iOS;
using System.Timers;
using LorviTix.Tutorials;

using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.AppData;
using SeldeNex.App.Exceptions;
using SeldeNex.SocketConnections;
using SeldeNex;

namespace LorviTix
{
    [Activity(Label = "@string/setting_system_setup_1", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingUserSettingActivity : ActivityWithTwoButtons
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The label override is supplied before base.OnCreate, so it is already set whenever
            // the base activity's own setup reads it.
            OverrideTextOnRight(GetString(Resource.String.common_sync_schedule));

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.setting_user_setting_activity);

            Button btn_inv_mode_schedule = FindViewById<Button>(Resource.Id.button_invmodesch);
            btn_inv_mode_schedule.Click += delegate
            {
                try {
                    // The inverter-mode screen is blocked while a DRED mode is active: instead of
                    // opening it, a failure dialog names the active mode through the format
                    // string.
                    HardwareStatusHandler.Instance.WorkWithReadyStatus((SystemStatus status) => {
                        // IsOn is nullable, and Value throws when it holds no value; that throw
                        // reaches the catch below only if WorkWithReadyStatus runs this callback
                        // before it returns.
                        bool dred_active = status.DRED.IsOn.Value;
                        string dred_name = status.DRED.DREDDisplay;
                        if (dred_active)
                        {
                            MessageDialogHandler.ShowMessageWithOneButton(
                                GetString(Resource.String.general_send_command_failed),
                                string.Format(GetString(Resource.String.sttg_notes_dred_active_do_not_block), dred_name),
                                GetString(Resource.String.common_ok),
                                null,
                                true);
                        }
                        else
                        {
                            var setting_inv_mode = new Intent(this, typeof(SettingScheduleSetupInverterMode));
                            StartActivity(setting_inv_mode);
                        }
                    });

                } catch (Exception ex) {
                    // Errors thrown while querying status are logged with this method and class as
                    // their location, and the click then does nothing more.
                    ExceptionHandler.HandleException(
                        new ExceptionProperties() {
                            ThrownException = ex,
                            ExceptionLocation = new ExceptionLocation() {
                                Method = "OnCreate", Class = "SettingUserSettingActivity", NameSpace = "LorviTix"
                            }
                        }
                    );
                }
            };

            Button btn_notifications = FindViewById<Button>(Resource.Id.button_Notifications);
            btn_notifications.Click += delegate {
                var setting_notifications = new Intent(this, typeof(SettingScheduleSetupNotifications));
                StartActivity(setting_notifications);
            };

            Button btn_pin_management = FindViewById<Button>(Resource.Id.button_PIN);
            btn_pin_management.Click += delegate {
                var intent = new Intent(this, typeof(SettingUserSettingPINManagement));
                StartActivity(intent);
            };

            Start();
        }

        protected override void OnPreButtonPressed()
        {
            base.OnPreButtonPressed();

            // After the base handling, this button always opens MainActivity.
            var intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
        }

        protected override void OnNextButtonPressed()
        {
            base.OnNextButtonPressed();

            // Pushes through whichever route the last fetch chose; see PushDeviceConfiguration.
            PushDeviceConfiguration();
        }

        /// <summary>
        /// Opening this screen always marks the PIN state for sync. The device configuration is
        /// fetched only when the flag is set, and the flag is cleared once a fetched configuration
        /// is applied, so reopening the screen does not fetch again until a successful push sets it back.
        /// </summary>
        private void Start()
        {
            ConfigData.Instance.NeedToSyncPINState = true;
            if (ConfigData.Instance.NeedToSyncDeviceConfig)
            {
                SyncDeviceConfig();
            }
        }

        private async void SyncDeviceConfig()
        {
            // This block runs on a pool thread, so each path below closes the wait dialog through
            // a post to the main looper.
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.app_wait_sync_schedule), GetString(Resource.String.common_processing), false, null);
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Direct connect takes priority over the web API, and the web API also needs
                // ScheduleSetup access. With neither, an error is shown and its OK opens
                // MainActivity.
                if (ConfigData.Instance.ShouldUseDirectConnect)
                {
                    SyncDeviceConfigFromDirectConnect(dialog);
                }
                else if (ConfigData.Instance.DoesUserHasAccess(AccessToFunction.ScheduleSetup))
                {
                    // SyncDeviceConfigFromAPI is async void, so this lambda, and the await above,
                    // finish when that method reaches its first await, not when the fetch
                    // completes.
                    SyncDeviceConfigFromAPI(dialog);
                }
                else
                {
                    new Handler(Looper.MainLooper).Post(() => {
                        dialog.Dismiss();
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error), GetString(Resource.String.sttg_notes_sync_schedule_without_internet), GetString(Resource.String.common_ok),
                            delegate {
                                var intent = new Intent(this, typeof(MainActivity));
                                StartActivity(intent);
                            },
                        true);
                    });
                }
            });
        }

        private void SyncDeviceConfigFromDirectConnect(AlertDialog sync_dialog)
        {
            // The check below sees true only if WorkWithReadyStatus runs the callback before it
            // returns; otherwise the value stays false.
            bool connected_to_iot_hub = false;
            HardwareStatusHandler.Instance.WorkWithReadyStatus((SystemStatus status) => {
                connected_to_iot_hub = status.ConnectionStatus.IsIOTHubAccessable;
            });

            // Both branches fetch the same way and differ only in what runs on completion. If the
            // IoT hub is reachable or the no-cloud notice is turned off, completion closes the
            // dialog and marks pushes to go direct. Otherwise it also shows the no-internet
            // notice.
            if (connected_to_iot_hub || !ConfigData.Instance.NeedToShowNoCloudSchedule)
            {
                StartSyncingDeviceConfigFromDirectConnect(
                    delegate{
                        sync_dialog.Dismiss();
                        // The completion action also runs on the error path, so this flag is
                        // cleared even when the fetch fails.
                        ConfigData.Instance.ApplyDeviceConfigToAPI = false;
                    }
                );
            }
            else
            {
                StartSyncingDeviceConfigFromDirectConnect(
                    delegate{
                        sync_dialog.Dismiss();
                        ConfigData.Instance.ApplyDeviceConfigToAPI = false;
                        // Cleared so the notice is shown only once; only the last callback passed
                        // to the dialog, the one that opens MainActivity, sets it back to true.
                        ConfigData.Instance.NeedToShowNoCloudSchedule = false;

                        MessageDialogHandler.ShowMessageWithTwoButtons(GetString(Resource.String.general_send_command_failed), GetString(Resource.String.sttg_notes_sync_schedule_wifi_without_internet), GetString(Resource.String.common_ok), GetString(Resource.String.common_exit), false, null,
                            delegate {
                                var intent = new Intent(this, typeof(MainActivity));
                                StartActivity(intent);
                                ConfigData.Instance.NeedToShowNoCloudSchedule = true;
                            }
                        );
                    }
                );
            }
        }

        private void StartSyncingDeviceConfigFromDirectConnect(Action dismiss_action)
        {
            // The fetch has two steps: the configuration request is sent with callbacks, and its
            // reply handler then makes a second system-info request before anything is applied.
            SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
            new SocketConnectionMessage()
            {
                CMD = SocketConnectionCMD.GetDeviceConfiguration_Req
            },
            (SocketConnectionMessage received_data) =>
            {
                // This overload takes no callbacks and returns the reply, so the handler's thread
                // waits for it.
                SocketConnectionMessage data2 = SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
                    new SocketConnectionMessage() { CMD = SocketConnectionCMD.GetSystemInfo_Req });
                // A failed second request returns a NotValid message without a SystemStatus, which
                // leaves compatibility data as it was.
                ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.SyncSystemInformation(data2.SystemStatus);

                new Handler(Looper.MainLooper).Post(() =>
                {
                    // The configuration is stored first, and only then does dismiss_action close
                    // the dialog and set its flags.
                    ProcessReceivedDeviceConfig(received_data.DeviceConfiguration);
                    if (dismiss_action != null)
                    {
                        dismiss_action();
                    }
                });
            },
            (Exception ex) =>
            {
                // On a socket error nothing is stored and NeedToSyncDeviceConfig stays true, so
                // the next visit tries again. The dialog's OK returns to MainActivity.
                new Handler(Looper.MainLooper).Post(() =>
                {
                    if (dismiss_action != null)
                    {
                        dismiss_action();
                    }

                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error), GetString(Resource.String.sttg_notes_sync_schedule_failed), GetString(Resource.String.common_ok),
                        delegate {
                            var intent = new Intent(this, typeof(MainActivity));
                            StartActivity(intent);
                        },
                    true);
                });
            });
        }

        private async void SyncDeviceConfigFromAPI(AlertDialog sync_dialog)
        {
            // The web route needs a logged-in user and a non-empty sync serial number. If either
            // is missing, nothing is fetched and the error dialog's OK returns to MainActivity.
            if (!ConfigData.Instance.HasLoggedIn || ConfigData.Instance.WebAPISyncSN.Equals(string.Empty))
            {
                // Posted because SyncDeviceConfig starts this method from a pool thread.
                new Handler(Looper.MainLooper).Post(() => {
                    sync_dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error), GetString(Resource.String.sttg_notes_sync_schedule_need_account), GetString(Resource.String.common_ok),
                        delegate {
                            var intent = new Intent(this, typeof(MainActivity));
                            StartActivity(intent);
                        },
                    true);
                });
            }
            else
            {
                NetworkConnect.WebAPIReceivedData result = await NetworkConnect.ContactWebAPI(
                    NetworkConnect.APIType.GetDeviceControlInfo, new NetworkConnect.WebAPIRequest(){ SerialNumber = ConfigData.Instance.WebAPISyncSN, Username = ConfigData.Instance.CloudUsername});

                // A null result means failure: the dialog closes with no message, and
                // NeedToSyncDeviceConfig and ApplyDeviceConfigToAPI keep their values.
                if (result != null)
                {
                    HardwareStatusHandler.Instance.WorkWithReadyStatus((SystemStatus ss) => {
                        // This route sends no system-info request, so compatibility data is
                        // refreshed from HardwareStatusHandler's status instead.
                        ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.SyncSystemInformation(ss);
                    });

                    new Handler(Looper.MainLooper).Post(() => {
                        // The payload here is a JSON string, so the deserializing overload handles
                        // it.
                        ProcessReceivedDeviceConfig(result.ProductDeviceControlInfo.ProductDeviceControlInfo);
                        sync_dialog.Dismiss();

                        // Marks the Next button to push back through the web API, the same route
                        // the configuration came from.
                        ConfigData.Instance.ApplyDeviceConfigToAPI = true;
                    });
                }
                else
                {
                    new Handler(Looper.MainLooper).Post(() => {
                        sync_dialog.Dismiss();
                    });
                }
            }
        }

        private void ProcessReceivedDeviceConfig(string data)
        {
            // Deserialization sits outside the try of the overload below, so malformed JSON throws
            // to the caller instead of showing the failure dialog. A JSON literal null gives a
            // null configuration.
            SeldeNex.DeviceConfiguration received_formatted_device_config =
                Newtonsoft.Json.JsonConvert.DeserializeObject<SeldeNex.DeviceConfiguration>(data);

            ProcessReceivedDeviceConfig(received_formatted_device_config);
        }

        private void ProcessReceivedDeviceConfig(SeldeNex.DeviceConfiguration incoming_config)
        {
            try
            {
                // A null incoming_config is stored first, and then the next line throws. The catch
                // shows the failure dialog, and NeedToSyncDeviceConfig stays true, so the next
                // visit fetches again.
                ConfigData.Instance.DeviceConfigs = incoming_config;
                // The stored configuration always carries the phone's local time zone id,
                // replacing whatever zone came in.
                ConfigData.Instance.DeviceConfigs.TimeZoneId = System.TimeZoneInfo.Local.Id;
                // Cleared only after the store and the zone update succeed; Start relies on this
                // flag to skip fetching again.
                ConfigData.Instance.NeedToSyncDeviceConfig = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(
                    new ExceptionProperties() {
                        ThrownException = ex,
                        ExceptionLocation = new ExceptionLocation() {
                            Method = "ProcessReceivedDeviceConfig", Class = "DeviceFragment", NameSpace = "LorviTix"
                        }
                    }
                );

                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error),
                GetString(Resource.String.sttg_notes_sync_schedule_failed),
                GetString(Resource.String.common_ok),
                delegate {
                    var intent = new Intent(this, typeof(MainActivity));
                    StartActivity(intent);
                },
                true);
            }
        }

        private void PushDeviceConfiguration()
        {
            // The last fetch sets this flag: true after a web API fetch, false after a
            // direct-connect fetch. When Start skips the fetch, the flag keeps its earlier value.
            if (ConfigData.Instance.ApplyDeviceConfigToAPI)
            {
                PushDeviceConfigurationWebAPI();
            }
            else
            {
                PushDeviceConfigurationDirectConnect();
            }
        }

        private void PushDeviceConfigurationDirectConnect()
        {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(
                GetString(Resource.String.dred_wait_push_config),
                GetString(Resource.String.common_processing),
                false, null);

            // DeviceConfigs must already be set. Before sending, it is stamped with an update time
            // from the compatibility handler and with the local zone id.
            ConfigData.Instance.DeviceConfigs.DateTimeUpdated = ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.GetDateTimeUpdated_DeviceConfig();
            ConfigData.Instance.DeviceConfigs.TimeZoneId = System.TimeZoneInfo.Local.Id;

            SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
            new SocketConnectionMessage()
            {
                CMD = SocketConnectionCMD.SetDeviceConfiguration_Req,
                DeviceConfiguration = ConfigData.Instance.DeviceConfigs
            },
            (SocketConnectionMessage received_data) =>
            {
                // Only SetDeviceConfiguration_Res_S counts as success. Any other reply command
                // shows the failure dialog and leaves the user on this screen.
                if (received_data.CMD == SocketConnectionCMD.SetDeviceConfiguration_Res_S)
                {
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        dialog.Dismiss();

                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.dred_push_config), GetString(Resource.String.dred_success_push_config), GetString(Resource.String.common_ok),
                            delegate {
                                // Set when OK is pressed, so the next Start fetches the pushed
                                // configuration back from the system.
                                ConfigData.Instance.NeedToSyncDeviceConfig = true;

                                var intent = new Intent(this, typeof(MainActivity));
                                StartActivity(intent);
                            },
                        true);
                    });
                }
                else
                {
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        dialog.Dismiss();

                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.dred_push_config), GetString(Resource.String.dred_failed_push_config), GetString(Resource.String.common_ok), null,
                        true);
                    });
                }
            },
            (Exception ex) =>
            {
                // A socket error is handled like a rejected reply: a failure dialog is shown and
                // the screen does not change.
                new Handler(Looper.MainLooper).Post(() =>
                {
                    dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.dred_push_config), GetString(Resource.String.dred_failed_push_config), GetString(Resource.String.common_ok), null,
                    true);
                });
            });
        }

        private async void PushDeviceConfigurationWebAPI()
        {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(
                GetString(Resource.String.dred_wait_push_config),
                GetString(Resource.String.common_processing),
                false, null);

            // The same update-time and zone stamping as in the direct route happens before
            // sending.
            ConfigData.Instance.DeviceConfigs.DateTimeUpdated = ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.GetDateTimeUpdated_DeviceConfig();
            ConfigData.Instance.DeviceConfigs.TimeZoneId = System.TimeZoneInfo.Local.Id;

            // Task.Run with an async lambda returns a task that completes only after the inner web
            // request, so this await covers the whole push.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                NetworkConnect.WebAPIReceivedData result = await NetworkConnect.ContactWebAPI(
                    NetworkConnect.APIType.SetDeviceControlInfo_Manual, new NetworkConnect.WebAPIRequest()
                    {
                        SerialNumber = ConfigData.Instance.WebAPISyncSN,
                        Username = ConfigData.Instance.CloudUsername,
                        DeviceConfig = ConfigData.Instance.DeviceConfigs});

                if (result != null)
                {
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        dialog.Dismiss();
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.dred_push_config), GetString(Resource.String.dred_success_push_config), GetString(Resource.String.common_ok),
                            delegate {
                                ConfigData.Instance.NeedToSyncDeviceConfig = true;

                                var intent = new Intent(this, typeof(MainActivity));
                                StartActivity(intent);
                            },
                        true);
                    });
                }
                else
                {
                    // Unlike the direct route, a failed web push closes the dialog and returns to
                    // MainActivity with no message, leaving NeedToSyncDeviceConfig unchanged.
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        dialog.Dismiss();
                        var intent = new Intent(this, typeof(MainActivity));
                        StartActivity(intent);
                    });
                }
            });
        }
    }
}
