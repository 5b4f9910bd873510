/*
 * Lists the Wi-Fi networks visible to the phone and connects to the one the user picks, using a
 * password typed into a dialog. Start shows a wait dialog, fetches the network list inside
 * Task.Run, and posts the rebuild back to the main looper. There the dialog is dismissed, one row
 * is added per network, and a scan-again button follows. Tapping a row asks for the password and
 * calls WifiHandler.ConnectToWifi. On success the user is sent to the LAN device scan screen; on
 * failure only a message is shown and the list stays.
 */
using LorviTix.Frameworks;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.IO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace LorviTix
{
    [Activity(Label = "@string/setting_wifi_list", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingFindDeviceWiFiSetup : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PageWithList);

            Start();
        }

        protected override bool OnBackButtonPressed()
        {
            Intent intent = new Intent(this, typeof(SettingFindDeviceMain));
            StartActivity(intent);

            return base.OnBackButtonPressed();
        }

        private async void Start()
        {
            // Shown before the fetch and dismissed only inside the posted rebuild, once the list
            // is ready.
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.msg_title_loading), GetString(Resource.String.msg_please_wait), false);
            await Task.Run(async () =>
            {
                // This runs inside Task.Run, so views are changed only in the post to the main
                // looper below.
                List<string> list = await WifiHandler.GetAvailableWifiList(this);

                new Handler(Looper.MainLooper).Post(() =>
                {
                    dialog.Dismiss();

                    LinearLayout listView = FindViewById<LinearLayout>(Resource.Id.layout_list_content);
                    // Clearing first means scan again replaces the earlier rows instead of adding
                    // to them. Rows are appended, so they keep the order the list came back in.
                    listView.RemoveAllViews();

                    foreach (string data in list)
                    {
                        AddItem(listView, data);
                    }

                    AddButton(listView, GetString(Resource.String.btn_scan_again), () =>
                    {
                        // Re-runs the whole fetch, wait dialog included.
                        Start();
                    });
                });
            });
        }

        private void AddItem(LinearLayout view, string data)
        {
            Button item = new Button(this);

            item.Text = data;
            item.SetBackgroundColor(Color.White);
            item.SetTextColor(Color.Black);
            item.Gravity = GravityFlags.CenterVertical;
            item.Click += OnClickAction;
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            lp.SetMargins(0, 1, 0, 0);
            item.LayoutParameters = lp;

            view.AddView(item);

            // A local function, so each row's handler closes over that row's network name.
            void OnClickAction(object sender, EventArgs e)
            {
                MessageDialogHandler.ShowMessageWithOneEditText(GetString(Resource.String.input_target_ap_password), 
                    string.Format(GetString(Resource.String.input_target_ap_password_detail), data), 
                    GetString(Resource.String.btn_ok), async (pwd) =>
                    {
                        // A second wait dialog covers the connection attempt and is dismissed on
                        // either outcome before the result dialog opens.
                        AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.msg_state_connecting), GetString(Resource.String.msg_please_wait), false);
                        if (await WifiHandler.ConnectToWifi(this, data, pwd))
                        {
                            dialog.Dismiss();
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.msg_title_connected), 
                                string.Format(GetString(Resource.String.msg_message_connected), data), 
                                GetString(Resource.String.btn_ok), () =>
                                {
                                    // After joining the chosen network, the user moves on to the
                                    // device scan over the LAN.
                                    Intent intent = new Intent(this, typeof(SettingFindDeviceScanDevice));
                                    StartActivity(intent);
                                }, true);
                        }
                        else
                        {
                            dialog.Dismiss();
                            // The failure dialog has no action, so the user stays on this list and
                            // can pick a network again.
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.msg_title_connected),
                                string.Format(GetString(Resource.String.msg_message_connect_failed), data),
                                GetString(Resource.String.btn_ok), null, true);
                        }
                    }, true, GetString(Resource.String.button_cancel), null, true);
            }
        }

        private void AddButton(LinearLayout view, string text, Action action)
        {
            Button btn = new Button(this);
            btn.Text = text;
            btn.SetTextColor(Color.Red);
            btn.Gravity = GravityFlags.Center;
            btn.Click += (sender, e) =>
            {
                action?.Invoke();
            };
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            lp.SetMargins(5, 5, 5, 5);
            btn.LayoutParameters = lp;

            view.AddView(btn);
        }
    }
}
