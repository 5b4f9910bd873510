/*
 * Maintenance screen for the device at ConfigData.Instance.ServerIP, with three buttons. One sets
 * the remote Windows time zone over SSH and reboots it. One sends the phone's UTC time and zone as
 * a socket command. One uploads CommandInvoker.exe over SSH and re-registers a scheduled task.
 * Each action shows a wait dialog, does its blocking network work inside Task.Run, then posts back
 * to the main looper to dismiss the dialog and show a result. On open, the screen also reads the
 * current time zone from the hardware status and shows it in a label.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Widget;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using LorviTix.Frameworks;
using System.IO;
using Android.Content.PM;
using LorviTix.Utilities;
using Mobile.Services.Telemetry;
using Unity;

namespace LorviTix
{
    /// <summary>
    /// The screen is locked to portrait orientation.
    /// </summary>
    [Activity(Label = "@string/setting_advanedsupport", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingAdvancedSupportActivity : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.setting_advancedsupport_activity);
            
            // Each button only forwards its click to a handler method; the time-sync button asks
            // for confirmation before doing anything.
            Button btn = FindViewById<Button>(Resource.Id.buttonSyncTimezone);
            btn.Click += (s, e) => 
            {
                SyncTimezone();
            };

            Button btn2 = FindViewById<Button>(Resource.Id.buttonSyncScript);
            btn2.Click += (s, e) =>
            {
                UpdateScriptServices();
            };
            
            Button btn3 = FindViewById<Button>(Resource.Id.buttonSyncTime);
            btn3.Click += (s, e) =>
            {
                OnSyncInverterTimeButtonPressed();
            };

            // CheckTimezone is async void and is not awaited, so OnCreate returns right away and
            // the label is filled in about two seconds later.
            CheckTimezone();
        }

        /// <summary>
        /// Starts MainActivity before running the base back handling, and returns whatever the base
        /// returns.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            return base.OnBackButtonPressed();
        }

        private async void CheckTimezone()
        {
            // This loading text stays in the label if the ready-status callback has not set
            // timezome by the time the label is written.
            string timezome = GetString(Resource.String.setting_advanced_timezone_loading);
            // Waits two seconds before the hardware status is queried.
            await Task.Delay(2000);

            // The callback writes to the captured local. The label reads timezome only once, right
            // after this call returns, so a callback that runs later changes nothing on screen.
            HardwareStatusHandler.Instance.WorkWithReadyStatus((s) =>
            {
                // Any exception while reading OuijaBoard.TimeZone falls back to the "unknown"
                // string instead of ending the method.
                try
                {
                    timezome = s.OuijaBoard.TimeZone;
                }
                catch
                {
                    timezome = GetString(Resource.String.setting_advanedsupport_unknown);
                }
            });
            
            // Posts the label update to the main looper so the view is touched on the UI thread.
            new Handler(Looper.MainLooper).Post(() => {
                // The zone text fills the template's format placeholder.
                FindViewById<TextView>(Resource.Id.labelSupport).Text = string.Format(GetString(Resource.String.setting_advanced_timezone_template), timezome);
            });
        }

        private async void SyncTimezone()
        {
            // The wait dialog is kept in a local so the callback posted after the SSH work can
            // dismiss it.
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.wpsconnection_message_wait),
                                                                               GetString(Resource.String.setting_advanced_timezone_syncing),
                                                                               false);
            // Waits one second before starting the SSH work.
            await Task.Delay(1000);
            // The SSH connection and commands block, so they run on a thread-pool thread and keep
            // the UI responsive.
            await Task.Run(() =>
            {
                // The using block disposes the client once both commands have been sent.
                using (Com.Quanotia.Androidssh.SSHClient client = new Com.Quanotia.Androidssh.SSHClient())
                {
                    client.SetConnection(ConfigData.Instance.ServerIP,
                                         ConfigData.s_int_ROSS_ssh_port,
                                         ConfigData.s_string_ROSS_ssh_account,
                                         ConfigData.s_string_ROSS_ssh_pwd
                                        );

                    // tzutil /s sets the remote Windows zone to the ID mapped from the phone's
                    // local zone by TimezoneHandler.IanaToWindows. shutdown /r /t 5 then restarts
                    // that machine after 5 seconds, so the connection drops soon after.
                    client.SendCommand(new string[] {
                        $"tzutil /s \"{TimezoneHandler.IanaToWindows(System.TimeZoneInfo.Local.Id)}\"",
                        $"shutdown /r /t 5",
                    });
                }
            });
            
            // The "synced" message is shown whatever happened remotely, because SendCommand's
            // return value is not checked.
            new Handler(Looper.MainLooper).Post(() => {
                dialog.Dismiss();
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.info_title),
                                                              GetString(Resource.String.setting_advanced_timezone_synced_description),
                                                              GetString(Resource.String.ok),
                                                              null,
                                                              true);
            });
        }

        /// <summary>
        /// The lambda passed last is the only path to SyncInverterTime, so nothing is sent unless
        /// the dialog invokes it.
        /// </summary>
        private void OnSyncInverterTimeButtonPressed()
        {
            MessageDialogHandler.ShowMessageWithTwoButtons(GetString(Resource.String.cash_box_before_sync_time_title),
                                                           GetString(Resource.String.cashbox_before_sync_time),
                                                           GetString(Resource.String.yes),
                                                           GetString(Resource.String.no),
                                                           false,
                                                           () => { SyncInverterTime(); });
        }

        /// <summary>
        /// Sends the current UTC time and mapped Windows zone to the server port in one socket
        /// request, then reports success or failure.
        /// </summary>
        private async void SyncInverterTime()
        {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.wpsconnection_message_wait),
                                                                               GetString(Resource.String.info_network_devicepair_synctime_wait),
                                                                               false);
            // ConnectToSocket is a blocking call, so it runs inside Task.Run.
            await Task.Run(() =>
            {
                // DateTime.UtcNow is taken when the message is built on the background thread, not
                // when the button was pressed.
                var result = SeldeNex.App.Framework.Network.SocketConnectionHandler.ConnectToSocket(
                      ConfigData.Instance.ServerIP,
                      ConfigData.Instance.ServerPort,
                      new SeldeNex.SocketConnections.SocketConnectionMessage()
                      {
                          CMD = SeldeNex.SocketConnections.SocketConnectionCMD.CMD_Control_SyncTime,
                          SetTimeInfo = new SeldeNex.App.Status.SetTimeInfo()
                          {
                              TimeToSet = DateTime.UtcNow,
                              ZoneToSet = TimezoneHandler.IanaToWindows(System.TimeZoneInfo.Local.Id)
                          }
                      }
                  );

                // Any response command other than CMD_Response_Success is reported as a failure.
                if (result.CMD != SeldeNex.SocketConnections.SocketConnectionCMD.CMD_Response_Success)
                {
                    // Both branches run on the pool thread, so each posts to the main looper
                    // before touching dialogs.
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        dialog.Dismiss();

                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.info_title),
                                                                      GetString(Resource.String.info_network_devicepair_synctime_fail),
                                                                      GetString(Resource.String.ok),
                                                                      null,
                                                                      true);
                    });
                }
                else
                {
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        dialog.Dismiss();

                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_tariff_timesync_success_title),
                                                                      GetString(Resource.String.setting_tariff_timesync_success),
                                                                      GetString(Resource.String.ok),
                                                                      null,
                                                                      true);
                    });
                }
            });
        }

        /// <summary>
        /// Uploads CommandInvoker.exe to the device and replaces its scheduled tasks, logging
        /// telemetry before and after.
        /// </summary>
        private async void UpdateScriptServices()
        {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.error_update_script_service_title_1),
                                                                               GetString(Resource.String.error_update_script_service_title_2),
                                                                               false);

            // The logger comes from the IoC container. An attempt event without a matching done
            // event marks a run that never reached the end of the SSH block.
            ITelemetryLogger logger = IoCContainer.Instance.Resolve<ITelemetryLogger>();
            logger.TrackEvent("UpdateScriptServicesAttempt",
                   ("SerialNumber", ConfigData.Instance.WebAPISyncSN));
            
            await Task.Run(() =>
            {
                using (Com.Quanotia.Androidssh.SSHClient client = new Com.Quanotia.Androidssh.SSHClient())
                {
                    client.SetConnection(ConfigData.Instance.ServerIP,
                                         ConfigData.s_int_ROSS_ssh_port,
                                         ConfigData.s_string_ROSS_ssh_account,
                                         ConfigData.s_string_ROSS_ssh_pwd
                                        );

                    // 1 上傳 CommandInvoker.exe
                    using (var memoryStream = new MemoryStream())
                    {
                        // SendFile takes a byte array, so the asset stream is copied into memory
                        // in 16 KiB chunks. Read returns 0 at the end of the stream, which stops
                        // the loop.
                        int read;
                        var buffer = new byte[16 * 1024];
                        using (Stream exeStream = Assets.Open("AttachedFiles/CommandInvoker.exe"))
                        {
                            while ((read = exeStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                memoryStream.Write(buffer, 0, read);
                            }
                        }

                        // The file is sent under the name CommandInvoker.exe, which the scheduled
                        // task created below points to.
                        client.SendFile("CommandInvoker.exe", memoryStream.ToArray());
                    }

                    // 2 清除舊的排程
                    bool result = client.SendCommand(new string[] {
                        $"schtasks /Delete /TN RBEnvSetup /F",
                        $"schtasks /Delete /TN RBCommandInvoker /F",
                        $"schtasks /Create /RU administrator /RP {ConfigData.s_string_ROSS_ssh_pwd} /SC MINUTE /MO 3 /TN RBCommandInvoker /TR \"c:\\Data\\Users\\Administrator\\Documents\\CommandInvoker.exe\""
                    });

                    // The batch deletes RBEnvSetup and RBCommandInvoker with /F, then creates
                    // RBCommandInvoker to run the uploaded exe as administrator every 3 minutes.
                    // result holds SendCommand's return for that batch, and it is only logged
                    // here.
                    logger.TrackEvent("UpdateScriptServicesDone",
                        ("SerialNumber", ConfigData.Instance.WebAPISyncSN),
                        ("result", result));
                };
            });

            // The success message appears whatever result was.
            new Handler(Looper.MainLooper).Post(() => {
                dialog.Dismiss();
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.info_title),
                                                              GetString(Resource.String.cfginverter_consent_success),
                                                              GetString(Resource.String.ok),
                                                              null,
                                                              true);
            });
        }
    }
}
