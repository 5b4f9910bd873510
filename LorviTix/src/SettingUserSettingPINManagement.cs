/*
 * Drives the PIN settings screen: a switch turns PIN verification on or off on the server, and two
 * buttons open new-PIN entry and PIN reset. When ConfigData flags that the PIN state must be
 * synced, a socket request fetches the current state, sets the switch and buttons from it, and
 * only then arms the switch handler so later toggles send activate or deactivate requests. Each
 * network step shows a buttonless progress dialog, and its callbacks post UI changes back through
 * a main-looper Handler. Failures show a dialog whose close button moves to
 * SettingUserSettingActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;

using SeldeNex.App.AppData;
using SeldeNex.SocketConnections;
using System.Threading.Tasks;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Status;
using SeldeNex.App.Exceptions;

namespace LorviTix
{
	[Activity (Label = "@string/setting_pin_management",ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class SettingUserSettingPINManagement : ActivityWithBackButton
	{
        /// <summary>
        /// Gates the switch handler. It stays false until SyncCurrentPINStatus applies the server
        /// state, so setting Checked from code does not send a change request back to the server.
        /// It is reset to false on each OnCreate.
        /// </summary>
        bool m_bIsCheckInitialized = false;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            SetContentView(Resource.Layout.setting_user_pin_management);

            try
            {
                
                var sw_pin = FindViewById<Switch>(Resource.Id.sw_pin);
                m_bIsCheckInitialized = false;
                // The switch and the new-PIN button start enabled only for a cloud connection, and
                // SyncCurrentPINStatus may change this afterwards.
                sw_pin.Enabled = ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Cloud;
                sw_pin.CheckedChange+= (s,e) => 
                {
                    if(m_bIsCheckInitialized)
                    {
                        // The new state is sent first. The buttons then follow the switch, and
                        // reset also needs the ResetPIN access right, so switching on without that
                        // right leaves reset disabled.
                        ChangePINVerificationState(e.IsChecked);
                        
                        FindViewById<Button>(Resource.Id.btn_enter_new_pin2).Enabled = e.IsChecked;
                        FindViewById<Button>(Resource.Id.btn_enter_reset_pin).Enabled = e.IsChecked && ConfigData.Instance.DoesUserHasAccess(AccessToFunction.ResetPIN);
                    }
                        

                };

                var btn_enter_new_pin2 = FindViewById<Button>(Resource.Id.btn_enter_new_pin2);
                btn_enter_new_pin2.Enabled = ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Cloud;
                btn_enter_new_pin2.Click += (s, e) =>
                {
                    // These static settings on EnterPINActivity are made before StartActivity, so
                    // the entry screen opens in new-PIN mode and lands back here when done.
                    EnterPINActivity.SetCurrentActivityPINEntranceType(EnterPINActivity.PINEntranceType.NEW_PIN);
                    EnterPINActivity.SetDoneLandingPage(typeof(SettingUserSettingPINManagement));
                    Intent intent = new Intent(this, typeof(EnterPINActivity));
                    StartActivity(intent);
                };

                // At this point the server state is not known yet, so reset follows the switch as
                // the layout set it.
                FindViewById<Button>(Resource.Id.btn_enter_reset_pin).Enabled = sw_pin.Checked && ConfigData.Instance.DoesUserHasAccess(AccessToFunction.ResetPIN);
                FindViewById<Button>(Resource.Id.btn_enter_reset_pin).Click += (s, e) =>
                {
                    Intent intent = new Intent(this, typeof(SettingUserSettingResetPIN));
                    StartActivity(intent);
                };

                // The flag is cleared before syncing, so a later OnCreate skips the request unless
                // something sets the flag again.
                if (ConfigData.Instance.NeedToSyncPINState)
                {
                    ConfigData.Instance.NeedToSyncPINState = false;
                    SyncCurrentPINStatus();
                }
            }
            catch (Exception ex)
            {
                // Any exception while wiring up the screen is reported, and then a dialog leads
                // back to the user settings screen.
                ExceptionHandler.HandleException(new ExceptionProperties()
                {
                    ThrownException = ex,
                    ExceptionLocation = new ExceptionLocation()
                    {
                        Method = "OnCreate",
                        Class = "SettingUserSettingPINManagement",
                        NameSpace = "LorviTix"
                    }
                });

                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_retrieve_fail_title), GetString(Resource.String.general_retrieve_fail_message), GetString(Resource.String.button_close), () =>
                {
                    Intent intent = new Intent(this, typeof(SettingUserSettingActivity));
                    StartActivity(intent);
                }, true);
            }
        }

        /// <summary>
        /// Starts the parent settings screen explicitly before the base handling runs, instead of
        /// relying on the back stack.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Intent intent = new Intent(this, typeof(SettingUserSettingActivity));
            StartActivity(intent);

            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// As async void, callers cannot await it; the progress dialog stays up until one of the
        /// posted branches dismisses it.
        /// </summary>
        public async void SyncCurrentPINStatus()
        {
            var dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.general_operating_title), GetString(Resource.String.general_operating_message), false, null);
            await Task.Run(()=>
            {
                // Without direct connect, nothing is requested and the switch and both buttons are
                // disabled.
                if(ConfigData.Instance.ShouldUseDirectConnect)
                {
                    SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
                        new SocketConnectionMessage() { CMD = SocketConnectionCMD.PIN_VERIFICATION_REQUEST_SOCKET }, new Action<SocketConnectionMessage>((respond) =>
                        {
                            // Socket callbacks do not arrive on the UI thread, so every view
                            // change below is posted to the main looper.
                            if (respond.CMD == SocketConnectionCMD.PIN_VERIFICATION_RESPOND_SOCKET)
                            {
                                new Handler(Looper.MainLooper).Post(()=> 
                                {
                                    dialog.Dismiss();

                                    var sw_pin = FindViewById<Switch>(Resource.Id.sw_pin);
                                    sw_pin.Enabled = true;
                                    // Assigning Checked raises CheckedChange, but the handler
                                    // ignores it because m_bIsCheckInitialized is still false.
                                    // Setting the flag only afterwards keeps the server value from
                                    // being sent back as a change. Here the new-PIN button follows
                                    // the switch rather than the connection type.
                                    sw_pin.Checked = respond.PINInfo.IsPINEnable.Value;
                                   
                                    FindViewById<Button>(Resource.Id.btn_enter_new_pin2).Enabled = sw_pin.Checked;
                                    FindViewById<Button>(Resource.Id.btn_enter_reset_pin).Enabled = sw_pin.Checked && ConfigData.Instance.DoesUserHasAccess(AccessToFunction.ResetPIN);

                                    m_bIsCheckInitialized = true;
                                });
                            }
                            else
                                throw new Exception("Wrong message!");
                        }), new Action<Exception>((e) =>
                        {
                            new Handler(Looper.MainLooper).Post(()=> 
                            {
                                dialog.Dismiss();

                                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_retrieve_fail_title), GetString(Resource.String.general_operate_fail_message), GetString(Resource.String.button_close), () =>
                                 {
                                     Intent intent = new Intent(this, typeof(SettingUserSettingActivity));
                                     StartActivity(intent);
                                 }, true);
                            });
                            
                        }), -1);
                }
                else
                {
                    new Handler(Looper.MainLooper).Post(()=> 
                    {
                        dialog.Dismiss();
                        FindViewById<Switch>(Resource.Id.sw_pin).Enabled = false;

                        FindViewById<Button>(Resource.Id.btn_enter_new_pin2).Enabled = false;
                        FindViewById<Button>(Resource.Id.btn_enter_reset_pin).Enabled = false;
                    });
                }
            });

        }

        /// <summary>
        /// Sends an activate or deactivate request, depending on is_on, and accepts only the
        /// matching confirm command. For activation PINInfo carries an empty NewPIN; for
        /// deactivation it is null.
        /// </summary>
        public void ChangePINVerificationState(bool is_on)
        {
            var dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.pin_setting_sending_data_title), GetString(Resource.String.general_operating_message), false, null);

            string ip = ConfigData.Instance.ServerIP;
            int port = ConfigData.Instance.ServerPort;

			SocketConnectionMessage msg = new SocketConnectionMessage() { 
				CMD = is_on ? SocketConnectionCMD.PIN_ACTIVE_REQUEST_SOCKET : SocketConnectionCMD.PIN_INACTIVE_REQUEST_SOCKET,
				PINInfo = !is_on ? null : new PINInfo(){ NewPIN = string.Empty }
			};
            SocketConnectionHandler.ConnectToSocket(ip, port, msg, new Action<SocketConnectionMessage>((respond) =>
            {
                // For example, is_on true with a PIN_INACTIVE_CONFIRM_SOCKET reply takes the else
                // branch.
                if ((is_on && respond.CMD == SocketConnectionCMD.PIN_ACTIVE_CONFIRM_SOCKET) || 
                    (!is_on && respond.CMD == SocketConnectionCMD.PIN_INACTIVE_CONFIRM_SOCKET))
                {
                    new Handler(Looper.MainLooper).Post(()=> 
                    {
                        dialog.Dismiss();
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.pin_setting_change_finish_title), GetString(Resource.String.pin_setting_change_finish_message), GetString(Resource.String.button_close), () =>
                        {
                            // The switch is read when the dialog is closed, so SetupPINLater is
                            // cleared only if the switch is still on at that moment.
                            if (FindViewById<Switch>(Resource.Id.sw_pin).Checked)
                            {
                                ConfigData.Instance.SetupPINLater = false;
                            }
                        }, true);

                    });
                }
                else
                    throw new Exception("Wrong message!");
            }), new Action<Exception>((e) =>
            {
                new Handler(Looper.MainLooper).Post(()=> 
                {
                    dialog.Dismiss();

                    // Closing the failure dialog moves to the user settings screen.
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_retrieve_fail_title), GetString(Resource.String.general_operate_fail_message), GetString(Resource.String.button_close), () =>
                    {
                        Intent intent = new Intent(this, typeof(SettingUserSettingActivity));
                        StartActivity(intent);
                    },true);
                });

            }), -1);
        }
	}
}
