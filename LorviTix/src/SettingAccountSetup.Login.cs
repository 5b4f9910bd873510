/*
 * Part of the account setup screen: it checks the two fields, asks the auth service resolved from
 * the IoC container to refresh the API token, and turns each outcome into one message string
 * before switching to the main looper to show it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using System.Threading;
using System.Threading.Tasks;

using LorviTix.Utilities;
using Mobile.Services.Identity;
using ObviVex.App.Exceptions;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;
using Unity;

namespace LorviTix
{
    public partial class SettingAccountSetup
    {
        /// <summary>
        /// Logs in on a worker thread: the cloud gives the token and the user's role, which decide
        /// what the settings offer. The wait dialog is closed and the outcome shown on the UI
        /// thread; a login goes on to the main screen.
        /// </summary>
        private async Task LoginToCloud(string username, string password, AlertDialog dialog)
        {
            string message;
            // Read later by the OK callback; set only when both the token refresh and the status
            // handler call finish without throwing.
            bool is_logged_in = false;
            // Either field empty skips the cloud call and shows the empty-field message.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                message = GetString(Resource.String.setting_account_empty_field);
            }
            else
            {
                try
                {
                    await IoCContainer.Instance.Resolve<IIoTAuthService>().RefreshApiTokenAsync(username, password, CancellationToken.None);
                    // Runs only after the token call returns; an exception here lands in the
                    // general catch below.
                    HardwareStatusHandler.Instance.CloudAuthorizationDone();
                    message = GetString(Resource.String.setting_account_login_success);
                    is_logged_in = true;
                }
                catch (InvalidLoginCredentialException)
                {
                    message = GetString(Resource.String.message_dialog_password_wrong);
                }
                catch (UserFriendlyException ex) when (ex.Message == "Account Lockout")
                {
                    // The minutes come from a static on NetworkConnect, not from the exception: 5
                    // gives "5 minutes", 1 gives "1 minute".
                    int minutes = NetworkConnect.s_int_current_lockout_min_left;
                    message = string.Format(GetString(Resource.String.message_dialog_locked_out), minutes > 1 ? string.Format("{0} minutes", minutes) : string.Format("{0} minute", minutes));
                }
                catch (Exception)
                {
                    // Any other failure ends here, including a UserFriendlyException whose message
                    // is not "Account Lockout".
                    message = GetString(Resource.String.message_dialog_comm_fail);
                }
            }

            // The await may resume off the UI thread, so the dialog and navigation work is posted
            // to the main looper.
            new Handler(Looper.MainLooper).Post(() =>
            {
                dialog.Dismiss();
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_account), message, GetString(Resource.String.popup_OK), () =>
                {
                    // Only a successful login navigates, and only once OK is pressed; Finish then
                    // closes this screen.
                    if (is_logged_in)
                    {
                        StartActivity(new Intent(this, typeof(MainActivity)));
                        Finish();
                    }
                });
            });
        }
    }
}
