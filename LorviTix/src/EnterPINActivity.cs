/*
 * Collects a 4-digit PIN in one of three modes, chosen through static setters before the activity
 * starts: enter the existing PIN, choose a new one, or retype it. OnCreate reads the static mode
 * and the incorrect-PIN flag, so these must be set before launch. Entering a PIN stores it in
 * PINHandler and opens the landing page. A new PIN is buffered in ConfigData, and another instance
 * of this activity is started in retype mode. A matching retype is sent to the server with
 * SETTING_PASSWORD. Leaving through the landing page clears it and releases the PIN check lock.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using SeldeNex.App;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.DataTransmission.SystemCommand;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;

namespace LorviTix
{
    [Activity(Label = "PIN",
          ScreenOrientation = ScreenOrientation.Portrait)]
    public class EnterPINActivity : Activity
    {
        /// <summary>
        /// The new-PIN flow moves from NEW_PIN to REENTER_NEW_PIN in ProcessPINInput; ENTER_PIN
        /// stands alone.
        /// </summary>
        public enum PINEntranceType
        {
            NEW_PIN,
            REENTER_NEW_PIN,
            ENTER_PIN
        }

        /// <summary>
        /// These fields are static, so they outlive each instance and are shared by the retype
        /// instance that the NEW_PIN step starts.
        /// </summary>
        private static Type s_type_page_goback_to;
        private static PINEntranceType s_current_activity_work;
        private static bool s_bool_show_incorrect_pin;

        public static void SetDoneLandingPage(
            Type type)
        {
            s_type_page_goback_to = type;
        }

        public static void SetCurrentActivityPINEntranceType(PINEntranceType type)
        {
            s_current_activity_work = type;
        }

        public static void SetCurrentActivityForIncorrectPIN(int retries)
        {
            // One or more retries shows the incorrect-PIN label. Zero or a negative count hides
            // it. Example: retries 2 shows it.
            s_bool_show_incorrect_pin = retries >= 1;
        }

        /// <summary>
        /// Every options item, including the up button enabled in OnCreate, goes back and reports
        /// the event as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            GoBack();

            return true;
        }
        public override void OnBackPressed()
        {
            GoBack();
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            SetContentView(Resource.Layout.setting_password);

            AndroidConstants.PushActivity(this);

            //Get your UI widget
            EditText pin_input = FindViewById<EditText>(Resource.Id.settings_password_input);

            //Listen for changes as text
            pin_input.AfterTextChanged += (object s, AfterTextChangedEventArgs e) => {
                //Check to see if user has entered enough PIN
                if (pin_input.Text.Length == 4)
                {
                    // AfterTextChanged fires on every edit, but only a length of exactly 4
                    // submits. Clearing the field, or typing a fifth character, does not submit.
                    ProcessPINInput(pin_input.Text);
                }
            };

            TextView tv_pin_entry = FindViewById<TextView>(Resource.Id.settings_password_txt);
            Button btn_tap_to_login_with_username = FindViewById<Button>(Resource.Id.settings_password_txt_tap_login_username);
            // Falling back to username login drops the current device and PIN session before
            // leaving.
            btn_tap_to_login_with_username.Click += (s, e) => {
                ConfigData.DisconnectCurrentDevice();
                PINHandler.CancelCurrentPINSession();
                GoBack();
            };
            TextView tv_pin_incorrect = FindViewById<TextView>(Resource.Id.settings_password_txt_incorrect_password);
            tv_pin_incorrect.Visibility = s_bool_show_incorrect_pin ? ViewStates.Visible : ViewStates.Gone;

            // The username fallback is offered only when entering an existing PIN.
            btn_tap_to_login_with_username.Visibility = s_current_activity_work == PINEntranceType.ENTER_PIN ? ViewStates.Visible : ViewStates.Gone;


            switch (s_current_activity_work)
            {
                case PINEntranceType.ENTER_PIN:
                    tv_pin_entry.Text = GetString(Resource.String.settingpinactivity_enter_pin);
                    break;
                case PINEntranceType.NEW_PIN:
                    tv_pin_entry.Text = GetString(Resource.String.settingpinactivity_create_pin);
                    break;
                case PINEntranceType.REENTER_NEW_PIN:
                    tv_pin_entry.Text = GetString(Resource.String.settingpinactivity_retype_pin);
                    break;
                default:

                    break;
            }
        }

        private void ProcessPINInput(String pin_input)
        {
            switch (s_current_activity_work)
            {
                case PINEntranceType.ENTER_PIN:
                    PINHandler.CurrentPIN = pin_input;

                    // The landing type is cleared after starting the activity. A second call finds
                    // it null and navigates nowhere.
                    if (s_type_page_goback_to == null)
                        break;
                    Intent landing_intent = new Intent(this, s_type_page_goback_to);
                    StartActivity(landing_intent);
                    s_type_page_goback_to = null;
                    // The lock is released only after navigation has started and the landing page
                    // has been cleared.
                    PINHandler.ReleasePINCheckLock();
                    break;
                case PINEntranceType.NEW_PIN:
                    // The first entry is kept in ConfigData so that the retype instance can
                    // compare against it.
                    ConfigData.Instance.BufferedNewPIN = pin_input;
                    // The mode must change before StartActivity because the new instance reads it
                    // in OnCreate; this instance is not finished.
                    SetCurrentActivityPINEntranceType(PINEntranceType.REENTER_NEW_PIN);
                    Intent intent = new Intent(this, typeof(EnterPINActivity));
                    StartActivity(intent);
                    break;
                case PINEntranceType.REENTER_NEW_PIN:
                    if (pin_input.Equals(ConfigData.Instance.BufferedNewPIN))
                    {
                        // The wait dialog stays up until the socket callback posts its dismissal.
                        AlertDialog password_dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.messagedialog_inst_set_password_title),
                            GetString(Resource.String.android_after_scan_loading_device_config_wait),
                            false);

                        SocketConnectionHandler.ConnectToSocket(
                            ipaddress: ConfigData.Instance.ServerIP,
                            port: ConfigData.Instance.ServerPort,
                            message: new SocketConnectionMessage
                            {
                                CMD = SocketConnectionCMD.SETTING_PASSWORD,
                                PINInfo = new PINInfo
                                {
                                    NewPIN = pin_input
                                }
                            },
                            cb_succ: (SocketConnectionMessage resp) =>
                            {
                                // Success requires both a SETTED_PASSWORD reply and a true
                                // PINSettingResult. Any other reply throws from the success
                                // callback.
                                if (resp.CMD == SocketConnectionCMD.SETTED_PASSWORD)
                                {
                                    if (resp.PINInfo.PINSettingResult.Value)
                                    {
                                        // The new PIN is recorded before the UI update is posted.
                                        PINHandler.CurrentPIN = pin_input;

                                        new Handler(Looper.MainLooper).Post(() => {
                                            password_dialog.Dismiss();

                                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.messagedialog_inst_pin_change_title),
                                                GetString(Resource.String.messagedialog_inst_pin_change_message), GetString(Resource.String.alert_dialog_ok), 
                                                () => {
                                                // A PIN typed again after the landing page was
                                                // cleared stays on this screen.
                                                if (s_type_page_goback_to != null)
                                                {
                                                    Intent intent = new Intent(this, s_type_page_goback_to);
                                                    this.StartActivity(intent);
                                                }
                                                ConfigData.Instance.NeedToSyncPINState = true;
                                                PINHandler.ReleasePINCheckLock();
                                                s_type_page_goback_to = null;
                                            }, true);
                                        });
                                    }
                                    else
                                        throw new Exception("Wrong message!");
                                }
                                else
                                    throw new Exception("Wrong message!");
                            },
                            cb_ex: (Exception e) =>
                            {
                                // On failure the landing page is left set, and the dialog's OK
                                // button opens SettingUserSettingActivity and releases the lock.
                                new Handler(Looper.MainLooper).Post(() => {
                                    password_dialog.Dismiss();
                                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.alert_dialog_warning),
                                        GetString(Resource.String.messagedialog_inst_password_not_set_message), GetString(Resource.String.alert_dialog_ok), 
                                        () => {
                                        Intent intent = new Intent(this, typeof(SettingUserSettingActivity));
                                        this.StartActivity(intent);
                                            PINHandler.ReleasePINCheckLock();
                                    }, true);
                                });
                            }
                        );
                    }
                    else
                    {
                        // On a mismatch the field is cleared and the mode stays REENTER_NEW_PIN,
                        // so the next four digits are compared with the same buffered PIN.
                        EditText password_text = (EditText)FindViewById(Resource.Id.settings_password_input);
                        password_text.Text = string.Empty;

                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.alert_dialog_warning),
                            GetString(Resource.String.messagedialog_inst_password_mismatch_message),
                            GetString(Resource.String.alert_dialog_ok), null, true);
                    }
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// With no landing page, it just finishes. Otherwise it opens the landing page once, clears
        /// it, releases the PIN check lock and flags the PIN state for syncing, without finishing
        /// this activity.
        /// </summary>
        private void GoBack()
        {
            if (s_type_page_goback_to == null)
            {
                Finish();
                return;
            }
            Intent intent = new Intent(this, s_type_page_goback_to);
            StartActivity(intent);
            s_type_page_goback_to = null;
            PINHandler.ReleasePINCheckLock();
            ConfigData.Instance.NeedToSyncPINState = true;
        }
    }

}
