/*
 * Shows an account screen with either a login form or the signed-in account and a logout button,
 * chosen from ConfigData.Instance.HasLoggedIn. OnCreate inflates the layout and then calls Start,
 * which runs one of two setup methods. Both methods show or hide the same shared views and attach
 * handlers. The NextButton acts as login in one mode and logout in the other. Login shows a wait
 * dialog and passes the credentials and that dialog to LoginToCloud on a background task. Logout
 * clears the login state, disables the cloud, and returns to MainActivity once the user confirms.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Content;
using Android.Views;
using Android.Content.PM;
using Android.Text;
using System;

using SeldeNex.App;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;

namespace LorviTix
{
    [Activity(Label = "@string/setting_account", ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class SettingAccountSetup : ActivityWithBackButton
    {

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.setting_account_setup);
            // Start must run after SetContentView, because both setup methods look up views that
            // come from this layout.
            Start();
        }

        private void Start()
        {
            // The mode is chosen once, when the activity is created; Logout leaves the screen for
            // MainActivity rather than switching this screen back to login mode.
            if (ConfigData.Instance.HasLoggedIn)
            {
                SetupButtonsForLogout();
            }
            else
            {
                SetupButtonsForLogin();
            }
        }

        private void SetupButtonsForLogin()
        {
            LinearLayout login_view = FindViewById<LinearLayout>(Resource.Id.LoginPanel);
            LinearLayout loading_view = FindViewById<LinearLayout>(Resource.Id.LoadingPanel);
            login_view.Visibility = ViewStates.Visible;
            loading_view.Visibility = ViewStates.Visible;

            TextView logout_status = FindViewById<TextView>(Resource.Id.AccountStatusValue);
            logout_status.Visibility = ViewStates.Gone;

            Button login = FindViewById<Button>(Resource.Id.NextButton);
            login.Text = GetString(Resource.String.setting_account_login);
            login.Click += delegate
            {
                // The fields are read when the button is clicked, so the text the user has typed
                // by then is what gets sent.
                EditText username = FindViewById<EditText>(Resource.Id.UserNameValue);
                EditText password = FindViewById<EditText>(Resource.Id.PasswordValue);
                Login(username.Text, password.Text);
            };

            Button skip = FindViewById<Button>(Resource.Id.SkipButton);
            skip.Visibility = ViewStates.Visible;
            skip.Click += delegate
            {
                // Skip sends the user to the status tab of MainActivity with the user marked
                // offline.
                ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.STATUS_TAB;
                ConfigData.SetUserAsOffline();

                Intent i = new Intent(this, typeof(MainActivity));
                StartActivity(i);
            };
            CheckBox c = FindViewById<CheckBox>(Resource.Id.ShowPassword);
            c.CheckedChange += delegate (object s, CompoundButton.CheckedChangeEventArgs e)
            {
                EditText p = FindViewById<EditText>(Resource.Id.PasswordValue);
                // ClassText is combined with a password variation, so toggling the box shows or
                // masks the characters without clearing what was typed.
                p.InputType = InputTypes.ClassText | (e.IsChecked ? InputTypes.TextVariationVisiblePassword : InputTypes.TextVariationPassword);
            };
        }

        private void SetupButtonsForLogout() {
            LinearLayout login_view = FindViewById<LinearLayout>(Resource.Id.LoginPanel);
            LinearLayout loading_view = FindViewById<LinearLayout>(Resource.Id.LoadingPanel);
            login_view.Visibility = ViewStates.Gone;
            loading_view.Visibility = ViewStates.Gone;

            TextView logout_status = FindViewById<TextView>(Resource.Id.AccountStatusValue);
            logout_status.Visibility = ViewStates.Visible;
            // The status label and the cloud username are joined by a single space.
            logout_status.Text = string.Format("{0} {1}", GetString(Resource.String.setting_account_status), ConfigData.Instance.CloudUsername);

            Button logout = FindViewById<Button>(Resource.Id.NextButton);
            logout.Text = GetString(Resource.String.setting_account_logout);
            logout.Click += delegate {
                Logout();
            };

            Button skip = FindViewById<Button>(Resource.Id.SkipButton);
            // Skip and the show-password box are hidden because logout mode has no form.
            skip.Visibility = ViewStates.Gone;

            CheckBox c = FindViewById<CheckBox>(Resource.Id.ShowPassword);
            c.Visibility = ViewStates.Gone;
        }

        protected override bool OnBackButtonPressed()
        {
            // Back always starts MainActivity explicitly before the base handling runs.
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// The wait dialog is created here on the UI thread, and its only reference goes to
        /// LoginToCloud; this method itself never dismisses it.
        /// </summary>
        private async void Login(string username, string password)
        {
            // pop up a message to show the connection steps
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.popup_connecting_cloud),
            GetString(Resource.String.popup_Please_wait), false);
            // connect to the cloud
            await System.Threading.Tasks.Task.Run(() => LoginToCloud(username, password, dialog));
        }

        private void Logout()
        {
            // Login state is cleared and the cloud disabled before the confirmation appears, so
            // the logout has already happened even if the dialog is cancelled.
            ConfigData.SetUserAsLoggedOut();
            HardwareStatusHandler.Instance.DisableCloud();
            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.popup_Logout_status), GetString(Resource.String.popup_Logout_status_message_success),
            GetString(Resource.String.popup_OK), () => {
                Intent intent = new Intent(this, typeof(MainActivity));
                StartActivity(intent);
            }, is_cancelable: true);
        }
    }
}
