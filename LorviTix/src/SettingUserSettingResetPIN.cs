/*
 * Lets the user reset their PIN by re-entering cloud credentials. The username is prefilled from
 * ConfigData, a checkbox toggles password visibility, and the reset button passes both fields to
 * NetworkConnect.PollAPIResetPIN. That call gets six callbacks, one for success and five for
 * failure outcomes. Each one dismisses the progress dialog on the main looper and shows its own
 * message. Only success returns to the PIN management screen when its dialog is closed; the others
 * leave the user here to try again.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using Android.Views;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Network;

namespace LorviTix
{
	[Activity (Label = "@string/setting_reset_pin",ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class SettingUserSettingResetPIN : ActivityWithBackButton
	{
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.setting_user_reset_pin);

            EditText et_username = FindViewById<EditText>(Resource.Id.et_username);
            et_username.Text = ConfigData.Instance.CloudUsername;

            EditText et_password = FindViewById<EditText>(Resource.Id.et_password);

            FindViewById<Button>(Resource.Id.btn_reset_pin).Click += (s, e) =>
            {
                // The fields are read at click time, so edits made after the screen opens are
                // used.
                ConnectAPIResetPIN(et_username.Text, et_password.Text);
            };

            FindViewById<CheckBox>(Resource.Id.cb_show_password).CheckedChange += (s, e) =>
            {
                // Both choices keep ClassText; only the variation changes, switching between a
                // masked and a visible password.
                FindViewById<EditText>(Resource.Id.et_password).InputType = e.IsChecked ? InputTypes.ClassText | InputTypes.TextVariationVisiblePassword : InputTypes.ClassText | InputTypes.TextVariationPassword;
            };
        }

        /// <summary>
        /// Returns to PIN management by starting it explicitly before the base handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Intent intent = new Intent(this, typeof(SettingUserSettingPINManagement));
            StartActivity(intent);

            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// The outer Task.Run moves the awaited poll off the UI thread. Because the callbacks may
        /// then run on any thread, each posts its UI work through a main-looper Handler.
        /// </summary>
        private async void ConnectAPIResetPIN(string username,string password)
        {
            var dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.setting_pin_resetting_title),GetString(Resource.String.general_operating_message) ,false, null);
            await Task.Run(async () =>
            {
                await NetworkConnect.PollAPIResetPIN(username, password, new Action(()=> 
                {
                    new Handler(Looper.MainLooper).Post(()=>
                    {
                        dialog.Dismiss();
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.pin_setting_change_finish_title), GetString(Resource.String.setting_reset_success_message),GetString(Resource.String.button_close),() => 
                        {
                            Intent intent = new Intent(this,typeof(SettingUserSettingPINManagement));
                            StartActivity(intent);
                        },true);
                    });

                }),new Action(()=> 
                {
                    new Handler(Looper.MainLooper).Post(()=>
                    {
                        dialog.Dismiss();

                        // The lockout text is pluralized only above 1: a value of 5 gives "5
                        // minutes", while 1 (or 0) gives "1 minute" (or "0 minute").
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_reset_fail_title), string.Format(GetString(Resource.String.login_reset_retry_count_message),
                            NetworkConnect.s_int_current_lockout_min_left > 1 ? string.Format("{0} minutes",NetworkConnect.s_int_current_lockout_min_left) : string.Format("{0} minute", NetworkConnect.s_int_current_lockout_min_left)), GetString(Resource.String.button_close),null, true);
                    });
                }),new Action(()=> 
                {
                    new Handler(Looper.MainLooper).Post(()=>
                    {
                        dialog.Dismiss();

                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.general_retrieve_fail_title), GetString(Resource.String.setting_domain_failed_locked_out_password),GetString(Resource.String.button_close),null, true);
                    });
                }),new Action(()=>
                {
                    new Handler(Looper.MainLooper).Post(()=>
                    {
                        dialog.Dismiss();

                        // The remaining count is spliced between two string resources, so a count
                        // of 3 yields retry_1 + "3" + retry_2.
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_reset_fail_title), GetString(Resource.String.setting_domain_username_retry_1) + NetworkConnect.s_int_remaining_retry_count +
                            GetString(Resource.String.setting_domain_username_retry_2),GetString(Resource.String.button_close),null, true);
                    });
                }),new Action(()=> 
                {
                    new Handler(Looper.MainLooper).Post(()=>
                    {
                        dialog.Dismiss();

                        // A fixed message with no count, unlike the previous callback.
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_reset_fail_title), GetString(Resource.String.setting_domain_username_retry_1_last),GetString(Resource.String.button_close),null, true);
                    });
                }),new Action(()=> 
                {
                    new Handler(Looper.MainLooper).Post(()=>
                    {
                        dialog.Dismiss();

                        // Like the other failure branches, its dialog has no close action, so the
                        // user stays on this screen.
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_reset_fail_title), GetString(Resource.String.setting_domain_failed_locked_out_no_more),GetString(Resource.String.button_close),null, true);
                    });
                }));
            });
        }
	}
}
