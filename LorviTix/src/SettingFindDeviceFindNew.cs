/*
 * Helps the user reach a device whose Wi-Fi network name contains a fixed prefix, then hands off
 * to onboarding or to a direct access-point connection. It starts from the current SSID. If that
 * already matches, it probes the default hotspot address for a port and asks the user which way to
 * go. Otherwise it scans nearby networks, lists the matching ones as buttons, joins the chosen one
 * with a typed password, and then asks the same question. Both outcomes work by writing server
 * address, port and flags into the shared `AppData.Instance` before starting the next activity.
 * Background work always posts its dialog and UI changes back through a `Handler` on the main
 * looper, and each wait dialog is dismissed inside those posts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using LorviTix.Frameworks;

using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Constant;
using SeldeNex.App.Framework.IO;
using SeldeNex.App.Framework.Network;

using UI = LorviTix.Frameworks.UserInterface;
using Object = SeldeNex.App.Framework.Network.SSH.Object;
using AppData = SeldeNex.App.AppData.ConfigData;

namespace LorviTix
{
    [Activity(Label = "@string/setting_find_device", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SettingFindDeviceFindNew : ActivityWithBackButton
    {

        #region Constant
        /// <summary>
        /// Matched as a case-sensitive substring (`string.Contains`), both against the current SSID
        /// and against every scan result, so the prefix may appear anywhere in the network name.
        /// </summary>
        const string const_string_quanotia_device_prefix = "Quanotia_";
        #endregion

        #region Method

        /// <summary>
        /// The layout must be set before `Start`, because the scan path later looks up
        /// `lstFindDeviceList` in this content view.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.DeviceSearch);

            this.Start();
        }

        /// <summary>
        /// Going back opens the device-search main screen before the base class handles the press.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Intent activity = new Intent(this, typeof(SettingFindDeviceMain));
            StartActivity(activity);

            return base.OnBackButtonPressed();
        }
        #endregion

        #region Method_Event

        /// <summary>
        /// Chooses between two paths: the phone is already on a matching network, or the user has
        /// to pick one from a scan.
        /// </summary>
        private void Start()
        {
            string current_ssid = WifiHandler.GetCurrentWifiSSID(this);
            if (current_ssid.Contains(const_string_quanotia_device_prefix))
            {
                // This wait dialog has no buttons, so both the success and failure posts below
                // must dismiss it.
                Android.App.AlertDialog info = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.message_title), GetString(Resource.String.wait_waiting), false, null);

                // The port probe is network I/O, so it runs on the thread pool rather than on the
                // UI thread.
                Task.Run(async () =>
                {
                    try
                    {
                        // Any exception thrown here jumps to the catch branch, which treats the
                        // hotspot as unreachable and falls back to the scan flow.
                        int port = await DevicePairingHandler.ValidatePort(AppData.s_default_hotspot_ip);

                        // Both actions capture the port probed above: "yes" onboards at the
                        // hotspot address and "no" tries the access-point connection instead.
                        System.Action go_onboarding_action = () => { this.GoToDoOnBoarding(AppData.s_default_hotspot_ip, port); };

                        System.Action go_connect_action = () => { this.ConnectToDeviceViaAP(); };

                        // This lambda runs on a pool thread, so the dialog work is marshalled to
                        // the main looper.
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            info.Dismiss();
                            // The message has two lines: the formatted hotspot notice with the
                            // current SSID, then the connect question.
                            MessageDialogHandler.ShowMessageWithTwoButtons(
                                GetString(Resource.String.message_title),
                                string.Format("{0}\n{1}", string.Format(GetString(Resource.String.message_current_context_hotspot), current_ssid), GetString(Resource.String.question_connect_hotspot)),
                                GetString(Resource.String.button_yes),
                                GetString(Resource.String.button_no), false, go_onboarding_action, go_connect_action);
                        });
                    }
                    catch
                    {
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            info.Dismiss();
                            // Same prompt as the non-matching case below; pressing OK starts a
                            // scan, so a failed probe ends up in the scan list.
                            MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title), GetString(Resource.String.message_required_connect_hotspot), GetString(Resource.String.button_ok), () => { this.ScanAndShowDevice(); }, true);
                        });
                    }
                });
            }
            else
            {
                // The phone is not on a device network, so pressing OK lists nearby matching
                // networks.
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title), GetString(Resource.String.message_required_connect_hotspot), GetString(Resource.String.button_ok), () => { this.ScanAndShowDevice(); }, true);
            }
        }

        /// <summary>
        /// Rebuilds the list of matching networks each time it runs, and also serves as the handler
        /// for its own refresh button.
        /// </summary>
        async void ScanAndShowDevice()
        {
            Android.App.AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(this.GetString(Resource.String.message_find_quanotia_devices), this.GetString(Resource.String.wait_waiting), false, null);

            List<string> wifi_list = await WifiHandler.GetAvailableWifiList(this);

            // The wait dialog is dismissed as soon as the scan returns, before the list is built.
            new Handler(Looper.MainLooper).Post(() => { dialog.Dismiss(); });

            LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.lstFindDeviceList);
            // Clearing first means a refresh replaces the earlier rows instead of appending to
            // them.
            layout.RemoveAllViews();

            // Only names that contain the prefix get a row; for example "Quanotia_A1" is listed
            // while "HomeNet" is skipped.
            foreach (string data in wifi_list)
            {
                if (data.Contains(SettingFindDeviceFindNew.const_string_quanotia_device_prefix))
                {
                    this.AddItem(layout, data);
                }
            }
            // The refresh button is added last even when no network matched, so the user can
            // always scan again.
            this.AddButton(layout, GetString(Resource.String.refresh), () => { this.ScanAndShowDevice(); });
        }

        /// <summary>
        /// Adds one row per matching network; tapping it asks for a password, tries to join, and
        /// then offers onboarding or an access-point connection.
        /// </summary>
        void AddItem(LinearLayout view, string data)
        {
            Button button = new Button(this)
            {
                Text = data,
            };
            button.SetBackgroundColor(Android.Graphics.Color.White);
            button.SetTextColor(Android.Graphics.Color.Black);
            button.Gravity = GravityFlags.CenterVertical;
            button.Click += (sender, e) =>
            {
                // The OK callback receives the text entered in the dialog as `pwd`, which is
                // passed straight to the join attempt.
                MessageDialogHandler.ShowMessageWithOneEditText(
                    this.GetString(Resource.String.message_title),
                    string.Format(this.GetString(Resource.String.message_wifi_setup_password), data),
                    this.GetString(Resource.String.button_ok),
                    async (pwd) =>
                    {
                        Android.App.AlertDialog connecting_dialog = MessageDialogHandler.ShowMessageWithoutButton(this.GetString(Resource.String.network_connecting), this.GetString(Resource.String.wait_waiting), false, null);

                        // The boolean result of the join picks between the success question and
                        // the failure notice.
                        if (await WifiHandler.ConnectToWifi(this, data, pwd))
                        {
                            System.Action on_ok = async () =>
                            {
                                // The default port is kept whenever the probe below throws,
                                // because the empty catch leaves this value unchanged.
                                int port = AppData.s_default_hotspot_port;

                                try
                                {
                                    // The probe is awaited without blocking the calling thread, and
                                    // it probes the default hotspot address that onboarding below uses.
                                    port = await DevicePairingHandler.ValidatePort(AppData.s_default_hotspot_ip);
                                }
                                catch { }

                                // Onboarding uses either the probed port or the default one.
                                this.GoToDoOnBoarding(AppData.s_default_hotspot_ip, port);
                            };

                            // "No" skips onboarding and queries the device through its access
                            // point instead.
                            System.Action on_no = () => { this.ConnectToDeviceViaAP(); };

                            new Handler(Looper.MainLooper).Post(() =>
                            {
                                connecting_dialog.Dismiss();
                                MessageDialogHandler.ShowMessageWithTwoButtons(
                                    this.GetString(Resource.String.message_title),
                                    string.Format("{0}\n{1}", string.Format(this.GetString(Resource.String.message_wifi_connection_success), data), this.GetString(Resource.String.question_connect_wifi)),
                                    this.GetString(Resource.String.button_yes),
                                    this.GetString(Resource.String.button_no), false, on_ok, on_no);
                            });
                        }
                        else
                        {
                            // A failed join can't be retried on this screen; OK returns to the
                            // device-search main screen.
                            new Handler(Looper.MainLooper).Post(() =>
                            {
                                connecting_dialog.Dismiss();
                                MessageDialogHandler.ShowMessageWithOneButton(
                                    this.GetString(Resource.String.message_title),
                                    string.Format(this.GetString(Resource.String.message_wifi_connection_fail), data),
                                    this.GetString(Resource.String.button_ok),
                                    () =>
                                    {
                                        Intent setting = new Intent(this, typeof(SettingFindDeviceMain));
                                        this.StartActivity(setting);
                                    }, true);
                            });
                        }
                    }, true, this.GetString(Resource.String.button_no), null, true);
            };

            // Each row fills the width, and the 1-pixel top margin leaves a thin gap between
            // stacked rows.
            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            layoutParams.SetMargins(0, 1, 0, 0);
            button.LayoutParameters = layoutParams;

            view.AddView(button);
        }

        /// <summary>
        /// With `enable` set to false the button cannot be clicked and its text turns dark gray
        /// instead of red.
        /// </summary>
        void AddButton(LinearLayout view, string text, System.Action action, bool enable = true)
        {
            // SubTitle
            Button button = new Button(this)
            {
                Text = text,
                Enabled = enable,
            };
            button.SetTextColor(enable ? Android.Graphics.Color.Red : Android.Graphics.Color.DarkGray);
            button.Gravity = GravityFlags.Center;
            button.Click += (sender, e) =>
            {
                // A null action makes the click do nothing.
                action?.Invoke();
            };

            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            layoutParams.SetMargins(5, 5, 5, 5);
            button.LayoutParameters = layoutParams;

            view.AddView(button);
        }

        /// <summary>
        /// Tries to use the device at the default hotspot address directly, deciding from its
        /// answers whether this phone is already a user, needs onboarding, or cannot proceed.
        /// </summary>
        async void ConnectToDeviceViaAP()
        {
            Android.App.AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(this.GetString(Resource.String.message_title), this.GetString(Resource.String.wait_waiting), false, null);

            await Task.Run(async () =>
            {
                // On success this call fills `APIHandler.Instance.CurrentUsers`, which the next
                // check reads, so the two must stay in this order.
                if (await APIHandler.Instance.GetGetCurrentUser(AppData.s_default_hotspot_ip, AppData.Instance.ServerPort, LorviTix.Application.my_device_id))
                {
                    // This phone's id is already in the device's user list, so system info is
                    // fetched and the app goes straight to the main screen.
                    if (APIHandler.Instance.CurrentUsers != null && APIHandler.Instance.CurrentUsers.Contains(LorviTix.Application.my_device_id))
                    {
                        // A successful call alone is not enough; `DeviceInfo` must also have been
                        // filled in.
                        if (await APIHandler.Instance.GetSystemInfo(AppData.s_default_hotspot_ip, AppData.Instance.ServerPort, LorviTix.Application.my_device_id) && APIHandler.Instance.DeviceInfo != null)
                        {
                            new Handler(Looper.MainLooper).Post(() =>
                            {
                                // Connection type, start tab and PIN flags are set before
                                // `MainActivity` starts, so it opens on the status tab.
                                AppData.Instance.DeviceConnectionType = SeldeNex.App.AppData.DeviceConnectionType.WiFi_WAN;
                                AppData.Instance.CurrentUITabIndex = (int)UI.UIIndex.Status;
                                AppData.Instance.SetupPINLater = false;
                                PINHandler.CurrentPIN = string.Empty;

                                dialog.Dismiss();

                                Intent activity = new Intent(this, typeof(MainActivity));
                                StartActivity(activity);
                            });
                        }
                        else
                        {
                            // The phone is a known user but system info failed, so the user is
                            // sent back to the device-search main screen.
                            new Handler(Looper.MainLooper).Post(() =>
                            {
                                dialog.Dismiss();
                                MessageDialogHandler.ShowMessageWithOneButton(
                                    GetString(Resource.String.network_send_fail),
                                    GetString(Resource.String.message_connected_setup_device_failed),
                                    GetString(Resource.String.button_ok), () =>
                                    {
                                        Intent activity = new Intent(this, typeof(SettingFindDeviceMain));
                                        StartActivity(activity);
                                    }, true);
                            });
                        }
                    }
                    else
                    {
                        // Not yet a user: the same settings as `GoToDoOnBoarding` are stored, but
                        // with the default hotspot port and without clearing the current PIN.
                        AppData.Instance.NeedToConnectToAP = true;
                        AppData.Instance.ServerIP = AppData.s_default_hotspot_ip;
                        AppData.Instance.ServerPort = AppData.s_default_hotspot_port;

                        Intent activity = new Intent(this, typeof(SettingFindDeviceWiFiConnect));
                        StartActivity(activity);
                    }
                }
                else
                {
                    // The user query failed, so the device list is fetched on port 80 and checked
                    // to confirm the hotspot is a device of this kind.
                    string device_list_str = await DevicePairingHandler.GetDeviceListWithPort(SeldeNex.App.AppData.ConfigData.s_default_hotspot_ip, 80);
                    if (DevicePairingHandler.OnCheckQuanotiaDevice(SeldeNex.App.AppData.ConfigData.s_default_hotspot_ip, device_list_str))
                    {
                        int port = AppData.s_default_hotspot_port;

                        try
                        {
                            // This waits for the port probe to finish; any failure leaves the
                            // default hotspot port set above.
                            var task = DevicePairingHandler.ValidatePort(SeldeNex.App.AppData.ConfigData.s_default_hotspot_ip);
                            task.Wait();
                            port = task.Result;
                        }
                        catch { }

                        this.GoToDoOnBoarding(SeldeNex.App.AppData.ConfigData.s_default_hotspot_ip, port);
                    }
                    else
                    {
                        // The hotspot did not identify as a device, so a failure notice leads back
                        // to the device-search main screen.
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            dialog.Dismiss();
                            MessageDialogHandler.ShowMessageWithOneButton(
                                GetString(Resource.String.network_send_fail),
                                GetString(Resource.String.message_connected_setup_device_failed),
                                GetString(Resource.String.button_ok), () =>
                                {
                                    Intent activity = new Intent(this, typeof(SettingFindDeviceMain));
                                    StartActivity(activity);
                                }, true);
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Clears the PIN state and stores the target address, port and `NeedToConnectToAP` in
        /// shared config before it starts the Wi-Fi connect screen.
        /// </summary>
        void GoToDoOnBoarding(string ip, int port)
        {
            // for do on boarding process
            PINHandler.CurrentPIN = string.Empty;
            AppData.Instance.SetupPINLater = false;

            AppData.Instance.NeedToConnectToAP = true;
            AppData.Instance.ServerIP = ip;
            AppData.Instance.ServerPort = port;

            Intent activity = new Intent(this, typeof(SettingFindDeviceWiFiConnect));
            StartActivity(activity);
        }

        #endregion
    }
}
