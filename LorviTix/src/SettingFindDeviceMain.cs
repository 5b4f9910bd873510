/*
 * Opens the device-setup flow by listing previously known devices and offering ways to find
 * others. `Start` shows a wait dialog and asks `DevicePairingHandler` for the history list. Its
 * callback posts to the main looper to fill the list, or a placeholder row when it is empty, and
 * then adds two action buttons. A history entry in the form `serial@ip:port` becomes a button that
 * writes serial, address and port into `AppData.Instance`, saves the config file, opens the main
 * screen and starts cloud updates. The other buttons lead to a LAN scan, Wi-Fi setup, cloud search
 * or a BLE search for new devices.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using SeldeNex.App.Framework.IO;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Framework.Network.SSH;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.StateMachine;
using SeldeNex.App.Framework.Constant;

using LorviTix.Frameworks;
using UI = LorviTix.Frameworks.UserInterface;
using Object = SeldeNex.App.Framework.Network.SSH.Object;
using AppData = SeldeNex.App.AppData.ConfigData;

namespace LorviTix
{
    [Activity(Label = "@string/setting_find_device", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SettingFindDeviceMain : ActivityWithBackButton
    {
        #region Method

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // `Start` needs this layout because the history callback looks up `lstFindDeviceList`
            // in it.
            SetContentView(Resource.Layout.DeviceSearch);

            this.Start();
        }

        void Start()
        {
            Android.App.AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(this.GetString(Resource.String.message_find_quanotia_devices), this.GetString(Resource.String.wait_waiting), false, null);
            // The callback may run off the UI thread, so every view change inside it is posted to
            // the main looper.
            DevicePairingHandler.FindDeviceFromHistoryList((string[] device_list)=>
            {
                new Handler(Looper.MainLooper).Post(() =>
                {
                    dialog.Dismiss();

                    LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.lstFindDeviceList);
                    layout.RemoveAllViews();

                    // The placeholder text contains no '@', so `AddItem` shows it as a row that
                    // does nothing when tapped.
                    if (device_list.Length == 0)
                    {
                        this.AddItem(layout, this.GetString(Resource.String.message_not_existing_setup_device));
                    }
                    else
                    {
                        foreach (string s in device_list)
                        {
                            this.AddItem(layout, s);
                        }
                    }
                    // Both search buttons are added in every case, below the history rows or the
                    // placeholder.
                    this.AddButton(layout, this.GetString(Resource.String.button_find_by_device_list), () => { this.FindOtherExistingDevice(); });
                    this.AddButton(layout, this.GetString(Resource.String.button_find_new_device), () => { this.FindNewDevice(); });
                });
            });

            // Background updates are paused as soon as the history lookup is requested, without
            // waiting for its callback.
            HardwareStatusHandler.Instance.PauseBackgroundUpdate();
        }

        /// <summary>
        /// Going back from this screen opens the main activity.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Intent activity = new Intent(this, typeof(MainActivity));
            StartActivity(activity);

            return base.OnBackButtonPressed();
        }

        #endregion

        #region Method_Event

        void FindOtherExistingDevice()
        {
            // Three choices: LAN search, cloud search, or cancel, which has a null action and so
            // only closes the dialog.
            MessageDialogHandler.ShowMessageWithThreeButtons(
                GetString(Resource.String.message_title),
                GetString(Resource.String.question_search_device_method),
                GetString(Resource.String.button_search_lan),
                GetString(Resource.String.button_search_cloud),
                GetString(Resource.String.button_cancel), true,
                () => { this.FindDeviceInLAN(); },
                () => { this.FindDeviceInCloud(); }, null);
        }

        void FindNewDevice()
        {
            // New devices are searched for over Bluetooth LE on a separate screen.
            Intent activity = new Intent(this, typeof(SettingFindDeviceWithBle));
            StartActivity(activity);
        }

        void AddItem(LinearLayout view, string data)
        {
            Button button = new Button(this);
            string[] datas = data.Split(new char[] { '@' });
            if (datas.Length > 1)
            {
                string[] _datas = datas[1].Split(new char[] { ':' });
                button.Text = string.Format(this.GetString(Resource.String.message_device_information), datas[0], _datas[0]);
                button.Click += (sender, e) =>
                {
                    // The values are written to shared config only when the row is tapped, not
                    // while the list is built.
                    AppData.Instance.WebAPISyncSN = datas[0];
                    AppData.Instance.ServerIP = _datas[0];
                    AppData.Instance.ServerPort = int.Parse(_datas[1]);
                    // Choosing a saved device forces a direct local connection.
                    AppData.Instance.PreferCloudConnection = false;

                    PINHandler.CurrentPIN = string.Empty;

                    // The dialog shows the stored serial; only its OK button finishes the setup
                    // and leaves this screen.
                    MessageDialogHandler.ShowMessageWithOneButton(
                        this.GetString(Resource.String.message_title),
                        string.Format(this.GetString(Resource.String.message_device_code_wait_setup), AppData.Instance.WebAPISyncSN),
                        this.GetString(Resource.String.button_ok), () =>
                        {
                            AppData.Instance.DeviceConnectionType = SeldeNex.App.AppData.DeviceConnectionType.WiFi_WAN;
                            AppData.Instance.CurrentUITabIndex = (int)UI.UIIndex.Status;
                            AppData.Instance.SetupPINLater = false;
                            // Saved with the connection type, so the choice is read again at the next start.
                            FileHandler.WriteToFile(FileHandler.FileType.Config, AppData.Instance.SerializeToJson());

                            Intent activity = new Intent(this, typeof(MainActivity));
                            StartActivity(activity);
                            // Cloud updates are started after the switch to the main activity has
                            // been requested.
                            HardwareStatusHandler.Instance.StartCloudUpdate();
                        }, true);
                };
            }
            else
            {
                // An entry without '@' is shown as plain text with no click handler.
                button.Text = data;
            }
            button.SetBackgroundColor(Android.Graphics.Color.White);
            button.SetTextColor(Android.Graphics.Color.Black);
            button.Gravity = GravityFlags.CenterVertical;

            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            layoutParams.SetMargins(0, 1, 0, 0);
            button.LayoutParameters = layoutParams;

            view.AddView(button);
        }

        /// <summary>
        /// Action buttons use red, centred text and wider margins than the list rows.
        /// </summary>
        void AddButton(LinearLayout view, string text, System.Action action)
        {
            Button button = new Button(this);
            button.Text = text;
            button.SetTextColor(Android.Graphics.Color.Red);
            button.Gravity = GravityFlags.Center;
            button.Click += (sender, e) =>
            {
                action?.Invoke();
            };

            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            layoutParams.SetMargins(5, 5, 5, 5);
            button.LayoutParameters = layoutParams;

            view.AddView(button);
        }

        #endregion

        #region LAN

        private void FindDeviceInLAN()
        {
            string current_ssid = WifiHandler.GetCurrentWifiSSID(this);

            // "Yes" opens the LAN device scan; the other button opens Wi-Fi setup instead.
            MessageDialogHandler.ShowMessageWithTwoButtons(
                GetString(Resource.String.message_title),
                    GetString(Resource.String.question_search_device_lan_scan_questio),
                GetString(Resource.String.button_yes),
                GetString(Resource.String.button_setup_otherwise), false,
                () =>
                {
                    Intent activity = new Intent(this, typeof(SettingFindDeviceScanDevice));
                    StartActivity(activity);
                },
                () =>
                {
                    Intent activity = new Intent(this, typeof(SettingFindDeviceWiFiSetup));
                    StartActivity(activity);
                });
        }

        #endregion

        #region Cloud

        private void FindDeviceInCloud()
        {
            // The cloud search is handled entirely by the next activity.
            Intent activity = new Intent(this, typeof(SettingFindDeviceCloud));
            StartActivity(activity);
        }
        #endregion
    }
}
