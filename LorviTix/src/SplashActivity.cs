/*
 * Starts the app and installs the app-wide handlers for errors and status events. OnCreate sets up
 * exception logging and loads or creates the saved configuration. It then registers PIN callbacks
 * and subscribes this activity to Web API error and firmware-update events before starting
 * MainActivity. Each handler posts its dialog to the main looper and opens it over
 * AndroidConstants.CurrentActivity, so dialogs appear over whichever screen is current. Most
 * dialog buttons call NetworkConnect.ReleaseWebAPICall or PINHandler.ReleasePINCheckLock, which
 * ties the user's answer to the pending operation. A static field tracks which instance owns the
 * event subscriptions, so only one set of handlers stays attached.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using SeldeNex.App;
using SeldeNex.App.AppData;
using SeldeNex.App.Exceptions;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.IO;
using SeldeNex.App.Framework.Network;
using SeldeNex.Enums;
using SeldeNex.SocketConnections;

namespace LorviTix
{
    /// <summary>
    /// MainLauncher makes this the entry screen. NoHistory drops it from the back stack once
    /// MainActivity starts, so back never returns here.
    /// </summary>
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait, Label = "@string/app_name")]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// This holds the instance whose methods are currently subscribed to the static events, so
        /// a later OnCreate can unsubscribe them before subscribing its own.
        /// </summary>
        private static SplashActivity s_event_owner;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Startup configuration runs before any handler is installed or any file is read.
            Utilities.Startup.Configure(this);

            // Crashes that nothing else catches are only logged; SendEmail and SaveToDB are both
            // false.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = (Exception)e.ExceptionObject,
                    SendEmail = false,
                    SaveToDB = false,
                    LogException = true,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Class = "App",
                        Method = "UnhandledException",
                        NameSpace = "LorviTix",
                    },
                });
            };

            // The callback receives (exception, function, class, namespace).
            LowLevelExceptionHandler.SetupAction((e, func_name, class_name, namespace_name) =>
            {
                // Reports from lower layers keep the class, method and namespace the caller gave,
                // so the log points at their real source.
                ExceptionHandler.HandleException(new ExceptionProperties
                {
                    ThrownException = e,
                    SendEmail = false,
                    SaveToDB = false,
                    LogException = true,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Class = class_name,
                        Method = func_name,
                        NameSpace = namespace_name,
                    },
                });
            });

            // Empty content is read as "no config yet". In that case the defaults held by
            // ConfigData.Instance are serialized and written, and nothing is deserialized.
            string file_content = FileHandler.ReadFromFile(FileHandler.FileType.CONFIG);
            if (file_content.Equals(string.Empty))
            {
                // No config file detected, create one
                System.Console.WriteLine("Create defaut config file");
                FileHandler.WriteToFile(FileHandler.FileType.CONFIG, ConfigData.Instance.SerializeToJson());
            }
            else
            {
                ConfigData.DeserializeFromJson(file_content);

                // Update NetWorkReady flag
                ConfigData.Instance.IsNetworkReady = !ConfigData.Instance.ServerIP.Equals(ConfigData.s_default_server_ip);
            }

            // Every launch starts on the status tab, whatever tab index the saved configuration
            // held.
            ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.STATUS_TAB;

            // PIN callbacks are registered before MainActivity starts, so the first PIN check
            // already has handlers.
            SetupPINStatusUI();

            // Handlers of an earlier instance are removed first, so creating the activity again
            // does not add a second handler or double any dialog.
            if (s_event_owner != null)
            {
                NetworkConnect.EventCannotAccessWebAPI -= s_event_owner.OnWebAPIGotError;
                FirmwareUpdateHandler.OnFirmwareUpdateFail -= s_event_owner.OnFirmwareUpdateFail;
                FirmwareUpdateHandler.OnFirmwareUpdateSucc -= s_event_owner.OnFirmwareUpdateSucc;
                FirmwareUpdateHandler.OnWaitSystemReady -= s_event_owner.OnWaitSystemGettingReady;
            }
            s_event_owner = this;
            NetworkConnect.EventCannotAccessWebAPI += OnWebAPIGotError;
            // OnStartFirmwareUpdate is assigned, not added, so each new instance replaces the
            // previous one and nothing has to be removed first.
            FirmwareUpdateHandler.OnStartFirmwareUpdate = StartFirmwareUpdateReport;
            FirmwareUpdateHandler.OnFirmwareUpdateFail += OnFirmwareUpdateFail;
            FirmwareUpdateHandler.OnFirmwareUpdateSucc += OnFirmwareUpdateSucc;
            FirmwareUpdateHandler.OnWaitSystemReady += OnWaitSystemGettingReady;
            
            Intent i = new Intent(this, typeof(MainActivity));
            StartActivity(i);
        }

        #region PIN related

        /// <summary>
        /// Registers three PIN callbacks: wrong PIN (lockout or retry), no PIN set, and PIN error.
        /// Each shows its UI through the main looper.
        /// </summary>
        private void SetupPINStatusUI()
        {
            PINHandler.SetCallback_IncorrectPIN(async tries =>
            {
                if (PINHandler.LockScreenIncorrectPIN)
                {
                    Android.App.AlertDialog _lock_dialog = null;
                    // The lock dialog is created on the main thread. It has no button and is not
                    // cancelable, so only the timed dismiss below removes it.
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        _lock_dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.general_error_title),
                            string.Format(GetString(Resource.String.security_pin_locked), PINHandler.s_incorrect_pin_lock_time_in_minute, PINHandler.s_max_incorrect_pin_try_allow), false);
                    });

                    await System.Threading.Tasks.Task.Run(async () =>
                    {
                        // The lock time is converted from minutes to milliseconds; for example, 5
                        // minutes gives 5 * 60 * 1000 = 300000 ms. The delay runs on a worker
                        // task, not the UI thread.
                        await Task.Delay(PINHandler.s_incorrect_pin_lock_time_in_minute * 60 * 1000);

                        // The count is reset and the dialog dismissed before the check lock is
                        // released, so a new PIN check starts with a cleared count.
                        PINHandler.ResetIncorrectPINCount();

                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            _lock_dialog.Dismiss();
                        });

                        PINHandler.ReleasePINCheckLock();
                    });
                }
                else
                {
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // The static setters are called before StartActivity so the PIN screen
                        // sees the try count, the entry mode and the current activity type to
                        // return to when done.
                        EnterPINActivity.SetCurrentActivityForIncorrectPIN(tries);
                        EnterPINActivity.SetCurrentActivityPINEntranceType(EnterPINActivity.PINEntranceType.ENTER_PIN);
                        EnterPINActivity.SetDoneLandingPage(AndroidConstants.CurrentActivity.GetType());
                        var pin_activity = new Intent(AndroidConstants.CurrentActivity, typeof(EnterPINActivity));
                        AndroidConstants.CurrentActivity.StartActivity(pin_activity);
                    });
                }
            });

            PINHandler.SetCallback_NoPIN(() =>
            {
                new Handler(Looper.MainLooper).Post(() =>
                {
                    // The dialog is not cancelable, so the user must choose now or later. "Setup
                    // now" is the first button and sits in the negative slot.
                    MessageDialogHandler.ShowMessageWithTwoButtons(GetString(Resource.String.security_pin_not_setup_title),
                        GetString(Resource.String.security_pin_not_setup_message),
                        GetString(Resource.String.message_dialog_setup_now),
                        GetString(Resource.String.message_dialog_setup_later),
                        false,
                        () =>
                        {
                            // The stored PIN is cleared, and the PIN screen opens in NEW_PIN mode
                            // to create a new one.
                            PINHandler.CurrentPIN = string.Empty;

                            // Go to the enter PIN screen
                            EnterPINActivity.SetCurrentActivityPINEntranceType(EnterPINActivity.PINEntranceType.NEW_PIN);
                            EnterPINActivity.SetDoneLandingPage(AndroidConstants.CurrentActivity.GetType());
                            Intent i = new Intent(AndroidConstants.CurrentActivity, typeof(EnterPINActivity));
                            AndroidConstants.CurrentActivity.StartActivity(i);
                        }, () =>
                        {
                            PINHandler.CurrentPIN = string.Empty;
                            // Choosing later saves the choice in the config and releases the PIN
                            // check lock.
                            ConfigData.Instance.SetupPINLater = true;
                            PINHandler.ReleasePINCheckLock();
                        });
                });
            });

            PINHandler.SetCallback_PINError(() =>
            {
                new Handler(Looper.MainLooper).Post(() =>
                {
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                        GetString(Resource.String.security_pin_error_message),
                        GetString(Resource.String.general_message_dialog_button_ok), () =>
                        {
                            // OK, or back, since this dialog is cancelable by default, releases
                            // the PIN check lock.
                            PINHandler.ReleasePINCheckLock();
                        });
                });
            });
        }
        #endregion

        #region Web API and firmware update


        /// <summary>
        /// Maps each Web API failure result to a dialog posted on the main looper. For most results
        /// the dialog's OK callback calls ReleaseWebAPICall. Because ShowMessageWithOneButton is
        /// cancelable by default, a back press runs the same release.
        /// </summary>
        private void OnWebAPIGotError(object sender, NetworkConnect.WebAPIContactEventArgs e)
        {
            try
            {
                switch (e.Result)
                {
                    case NetworkConnect.WebAPIContactResultType.ERROR_COMM_FAIL:
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                                GetString(Resource.String.message_dialog_comm_fail),
                                GetString(Resource.String.general_message_dialog_button_ok),
                                () =>
                                {
                                    NetworkConnect.ReleaseWebAPICall();
                                });
                        });
                        break;
                    case NetworkConnect.WebAPIContactResultType.ERROR_NOT_LOGGEDIN:

                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            // With a saved login, the user is asked for the password again for the
                            // stored cloud username. Without one, the account setup screen opens
                            // instead.
                            if (ConfigData.Instance.HasLoggedIn)
                            {
                                string message = string.Format("{0}\n{1}", GetString(Resource.String.settings_usermgmt_account_logged), ConfigData.Instance.CloudUsername);
                                // The password dialog is not cancelable. Its confirm button is OK
                                // and its cancel button switches account. The input is masked
                                // because is_password defaults to true.
                                MessageDialogHandler.ShowMessageWithOneEditText(GetString(Resource.String.security_pin_not_setup_title), message, GetString(Resource.String.general_message_dialog_button_ok), async (pwd) =>
                                {
                                    // The re-login call runs on a worker thread. Each result that
                                    // needs a dialog posts it back to the main looper and returns
                                    // right away.
                                    await Task.Run(() =>
                                    {
                                        var re_login_result = NetworkConnect.ContactWebAPIForGetNewToken(ConfigData.Instance.CloudUsername, pwd);
                                        if (re_login_result == NetworkConnect.WebAPIContactResultType.NO_ERROR)
                                        {
                                            NetworkConnect.ReleaseWebAPICall();
                                            return;
                                        }
                                        if (re_login_result == NetworkConnect.WebAPIContactResultType.ERROR_PASSWORD_WRONG)
                                        {
                                            new Handler(Looper.MainLooper).Post(() =>
                                            {
                                                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                                            GetString(Resource.String.message_dialog_password_wrong),
                                            GetString(Resource.String.general_message_dialog_button_ok),
                                            () =>
                                            {
                                                NetworkConnect.ReleaseWebAPICall();
                                            });
                                            });
                                            return;
                                        }
                                        if (re_login_result == NetworkConnect.WebAPIContactResultType.ERROR_SN_FORMAT_WRONG)
                                        {
                                            new Handler(Looper.MainLooper).Post(() =>
                                            {
                                                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                                            GetString(Resource.String.message_dialog_login_error),
                                            GetString(Resource.String.general_message_dialog_button_ok),
                                            () =>
                                            {
                                                NetworkConnect.ReleaseWebAPICall();
                                            });
                                            });
                                            return;
                                        }
                                        if (re_login_result == NetworkConnect.WebAPIContactResultType.ERROR_LOCKED_OUT)
                                        {
                                            new Handler(Looper.MainLooper).Post(() =>
                                            {
                                                // The minute count picks the wording: a value above
                                                // 1 gives, say, "3 minutes", and 1 or less gives "1
                                                // minute". The dialog is not cancelable, so only OK
                                                // runs the lockout steps.
                                                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.security_pin_not_setup_title),
                                           String.Format(GetString(Resource.String.message_dialog_locked_out), NetworkConnect.s_int_current_lockout_min_left > 1 ? String.Format("{0} minutes", NetworkConnect.s_int_current_lockout_min_left) : String.Format("{0} minute", NetworkConnect.s_int_current_lockout_min_left)),
                                           GetString(Resource.String.general_message_dialog_button_ok),
                                           async () =>
                                           {
                                               // Cloud access is turned off before the wait so no
                                               // requests are sent during the lockout; the call
                                               // that waits on the block is cancelled, not resent.
                                               HardwareStatusHandler.Instance.DisableCloud();
                                               NetworkConnect.CancelCurrentWebAPISession();
                                               NetworkConnect.ReleaseWebAPICall();
                                               // The wait uses the same minute count as the
                                               // message, then cloud updates are started again.
                                               await Task.Delay(TimeSpan.FromMinutes(NetworkConnect.s_int_current_lockout_min_left));
                                               HardwareStatusHandler.Instance.StartCloudUpdate();
                                           }, false);
                                            });
                                            return;
                                        }
                                        // Results not handled above release the call without
                                        // showing anything.
                                        NetworkConnect.ReleaseWebAPICall();
                                    });
                                }, false, GetString(Resource.String.message_dialog_change_account), () =>
                                {
                                    // Change account logs the user out, cancels the current
                                    // session and releases the call. It then shows an information
                                    // dialog whose OK does nothing further.
                                    ConfigData.SetUserAsLoggedOut();
                                    NetworkConnect.CancelCurrentWebAPISession();
                                    NetworkConnect.ReleaseWebAPICall();
                                    new Handler(Looper.MainLooper).Post(() =>
                                    {
                                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                                            GetString(Resource.String.message_dialog_username_missing),
                                            GetString(Resource.String.general_message_dialog_button_ok), null);
                                    });
                                });
                            }
                            else
                            {
                                // Without a logged-in account, the account setup screen opens over
                                // the current activity.
                                var account_setting = new Intent(AndroidConstants.CurrentActivity, typeof(SettingAccountSetup));
                                AndroidConstants.CurrentActivity.StartActivity(account_setting);
                            }
                        });

                        break;
                    case NetworkConnect.WebAPIContactResultType.ERROR_USERNAME_WRONG:
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                                GetString(Resource.String.message_dialog_username_wrong),
                                GetString(Resource.String.general_message_dialog_button_ok),
                                () =>
                                {
                                    NetworkConnect.ReleaseWebAPICall();
                                });
                        });
                        break;
                    case NetworkConnect.WebAPIContactResultType.ERROR_SN_WRONG:
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                                String.Format(GetString(Resource.String.message_dialog_sn_wrong), ConfigData.Instance.WebAPISyncSN),
                                GetString(Resource.String.general_message_dialog_button_ok),
                                () =>
                                {
                                    NetworkConnect.ReleaseWebAPICall();
                                });
                        });
                        break;
                    case NetworkConnect.WebAPIContactResultType.ERROR_UNAUTHORIZED_USER:
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                                GetString(Resource.String.message_dialog_unauthorized_user),
                                GetString(Resource.String.general_message_dialog_button_ok),
                                () =>
                                {
                                    NetworkConnect.ReleaseWebAPICall();
                                });
                        });
                        break;
                    case NetworkConnect.WebAPIContactResultType.ERROR_SN_FORMAT_WRONG:
                    // ERROR_SN_FORMAT_WRONG and any result not listed share the generic
                    // login-error dialog.
                    default:
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                                GetString(Resource.String.message_dialog_login_error),
                                GetString(Resource.String.general_message_dialog_button_ok),
                                () =>
                                {
                                    NetworkConnect.ReleaseWebAPICall();
                                });
                        });
                        break;
                }
            }
            catch (System.Exception _e)
            {
                // Only this handler's exceptions land here. After logging, the Web API call is
                // released so it is not left held.
                ExceptionProperties prop = new ExceptionProperties()
                {
                    ThrownException = _e,
                    ExceptionLocation = new ExceptionLocation
                    {
                        Method = "OnWebAPIGotError",
                        Class = "SplashActivity",
                        NameSpace = "LorviTix",
                    },
                };
                ExceptionHandler.HandleException(prop);
                NetworkConnect.ReleaseWebAPICall();
            }
        }

        
        /// <summary>
        /// Shows a no-button wait dialog, blocks the raising thread for 30000 ms with Wait, then
        /// posts the dismiss. The caller of the event does not continue until the 30 seconds have
        /// passed.
        /// </summary>
        private void OnWaitSystemGettingReady(object sender, EventArgs e)
        {
            AlertDialog get_ready = null;
            new Handler(Looper.MainLooper).Post(() =>
            {
                get_ready = LorviTix.MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.message_dialog_power_on_slave),
                     GetString(Resource.String.message_dialog_please_wait),
                      false);
            });

            Task.Delay(30000).Wait();

            new Handler(Looper.MainLooper).Post(() =>
            {
                get_ready.Dismiss();
            });
        }

        private void OnFirmwareUpdateSucc(object sender, EventArgs e)
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.security_pin_not_setup_title),
                    GetString(Resource.String.message_dialog_update_success),
                    GetString(Resource.String.general_message_dialog_button_ok));
            });
        }

        private void OnFirmwareUpdateFail(object sender, EventArgs e)
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_error_title),
                    GetString(Resource.String.message_dialog_update_fail),
                    GetString(Resource.String.general_message_dialog_button_ok));
            });
        }

        /// <summary>
        /// Reports firmware update progress by polling the system status. It returns true when the
        /// status reaches SYSTEM_RESET or IDLE and false on ERROR_GENERIC or ERROR_FILE. Any other
        /// state keeps it polling, and the progress dialog stays open until the loop ends.
        /// </summary>
        private async Task<bool> StartFirmwareUpdateReport()
        {
            AlertDialog dialog = null;
            new Handler(Looper.MainLooper).Post(() =>
            {
                dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.message_dialog_update_starting),
                    String.Format(GetString(Resource.String.message_dialog_update_update_progress), 0), false);
            });

            int progress = 0;
            // update_stat starts as IDLE but is checked only after a successful status read, so
            // this start value cannot end the loop as a success.
            SystemStatusEnums.UpdateStatus update_stat = SystemStatusEnums.UpdateStatus.IDLE;
            bool success = false;

            // A 10 second pause comes before the first poll; after that, polls run 5 seconds
            // apart.
            await Task.Delay(10000);

            while (true)
            {
                await Task.Delay(5000);

                var msg = SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort, new SocketConnectionMessage { CMD = SocketConnectionCMD.REQ_SYSTEM_STATUS }, -1);
                // A NotValid reply is skipped, and the loop tries again after the next delay.
                if (msg.CMD != SocketConnectionCMD.NotValid)
                {
                    try
                    {
                        update_stat = msg.SystemStatus.Inverter.updateStatus;
                        progress = msg.SystemStatus.Inverter.updatePct.GetValueOrDefault();
                    } catch
                    {
                        // If the reply lacks the inverter status, this round is skipped without
                        // updating the dialog.
                        continue;
                    }

                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // The message is rebuilt from progress, and any error while updating the
                        // dialog is swallowed so polling goes on.
                        try
                        {
                            StringBuilder str_builder = new StringBuilder();
                            // One group of five dots is added per full 10 percent. For example, 47
                            // percent gives 4 groups, or 20 dots, and 100 percent gives 10 groups.
                            for (int i = 0; i < progress / 10; i++)
                            {
                                str_builder.Append(".....");
                            }

                            dialog.SetMessage(string.Format("{0}\n{1}", String.Format(GetString(Resource.String.message_dialog_update_update_progress), progress), str_builder.ToString()));
                        }
                        catch { }
                    });

                    // This make sure that slave ran the update
                    if (update_stat == SystemStatusEnums.UpdateStatus.SYSTEM_RESET || update_stat == SystemStatusEnums.UpdateStatus.IDLE)
                    {
                        success = true;
                        break;
                    }

                    // This make sure that slave got some error on file or did not run update
                    if (update_stat == SystemStatusEnums.UpdateStatus.ERROR_GENERIC || update_stat == SystemStatusEnums.UpdateStatus.ERROR_FILE)
                    {
                        success = false;
                        break;
                    }
                }
            }

            // The progress dialog is dismissed on the main looper before the result is returned to
            // the caller of OnStartFirmwareUpdate.
            new Handler(Looper.MainLooper).Post(() =>
            {
                dialog.Dismiss();
            });

            return success;
        }

        #endregion
    }
}
