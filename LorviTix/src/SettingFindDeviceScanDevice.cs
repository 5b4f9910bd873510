/*
 * Scans the local network for devices and lists each one found as a button; tapping one stores its
 * serial, IP address and port as the Wi-Fi connection target and moves on to the main screen.
 * StartScan clears the list, shows a scanning label and runs the LAN scan with a token source kept
 * in a field, so OnStop can cancel it. Both scan callbacks post their view changes to the main
 * looper rather than touching views directly. Found devices are inserted at the top, which keeps
 * the scanning label last until the scan ends and a scan-again button replaces it.
 */
using LorviTix.Frameworks;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.IO;
using SeldeNex.App.Framework.Network;
using System;
using System.Threading;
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
    [Activity(Label = "@string/btn_setting_network_scan", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingFindDeviceScanDevice : ActivityWithBackButton
    {
        // The address sweep in flight; it is stopped with the broadcaster when the screen is left.
        private CancellationTokenSource m_scan_cancel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PageWithList);

            StartScan();
        }

        protected override void OnStop()
        {
            base.OnStop();

            // Stops any broadcast and sweep still running so results do not arrive after the
            // screen is no longer visible.
            DevicePairingHandler.CancelBroadcast();
            m_scan_cancel?.Cancel();
        }

        /// <summary>
        /// Back always opens the device-finding main screen before the base class handles the
        /// press, whichever screen came before.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Intent intent = new Intent(this, typeof(SettingFindDeviceMain));
            StartActivity(intent);

            return base.OnBackButtonPressed();
        }

        private async void StartScan()
        {
            // Any pairing broadcast still running is stopped before a new sweep starts, the same
            // call OnStop makes.
            DevicePairingHandler.CancelBroadcast();

            LinearLayout listView = FindViewById<LinearLayout>(Resource.Id.layout_list_content);
            listView.RemoveAllViews();

            // The label is the only child at this point; every device button goes in at index 0,
            // so the label stays the last child for the whole scan.
            AddLabelItem(listView, GetString(Resource.String.label_scanning));
            // A fresh source for each scan; OnStop cancels whichever one is current.
            m_scan_cancel = new CancellationTokenSource();

            await DevicePairingHandler.ScanDevicesInLAN(
                (string device) =>
                {
                    // Each found device is added on the main thread. If building its button
                    // throws, for example on a string without '@' or ':', that entry is dropped
                    // and the scan goes on.
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        try
                        {
                            AddButtonItem(listView, device);
                        }
                        catch { }
                    });
                }, 
                (Exception e) =>
                {
                    // On a scan error a warning dialog opens, and its OK button returns to the
                    // device-finding main screen.
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.msg_title_warning), GetString(Resource.String.msg_fail_pair_device), GetString(Resource.String.btn_ok), () =>
                        {
                            Intent intent = new Intent(this, typeof(SettingFindDeviceMain));
                            StartActivity(intent);
                        }, true);
                    });
                }, m_scan_cancel.Token);

            // Runs only after the scan task has completed.
            new Handler(Looper.MainLooper).Post(() =>
            {
                // Removes the last child, which is still the scanning label because every result
                // was inserted above it. The scan-again button is then appended below the results
                // and restarts the whole process.
                listView.RemoveViewAt(listView.ChildCount - 1);
                AddButton(listView, GetString(Resource.String.btn_scan_again), () =>
                {
                    StartScan();
                });
            });
        }

        private void AddButtonItem(LinearLayout view, string data)
        {
            Button item = new Button(this);

            string[] datas = data.Split('@');
            string[] _datas = datas[1].Split(':');
            item.Text = string.Format(GetString(Resource.String.msg_found_device_wifi), datas[0], _datas[0]);
            item.SetBackgroundColor(Color.White);
            item.SetTextColor(Color.Black);
            item.Gravity = GravityFlags.CenterVertical;
            item.Click += (sender, e) =>
            {
                ConfigData.Instance.WebAPISyncSN = datas[0];
                ConfigData.Instance.ServerIP = _datas[0];
                ConfigData.Instance.ServerPort = Int32.Parse(_datas[1]);
                // Choosing a LAN device turns off the cloud preference and clears the stored PIN,
                // so the chosen device starts with none.
                ConfigData.Instance.PreferCloudConnection = false;

                ConfigData.AddFoundDevice(ConfigData.Instance.WebAPISyncSN, _datas[0], _datas[1]);
                PINHandler.CurrentPIN = string.Empty;
                
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.dlg_find_device_success_title), 
                    string.Format(GetString(Resource.String.dlg_find_device_success_msg), ConfigData.Instance.WebAPISyncSN),
                    GetString(Resource.String.btn_ok), () =>
                    {
                        // These settings are applied only when the user confirms the success
                        // dialog, while the target serial, IP and port above are already set
                        // before it opens.
                        ConfigData.Instance.DeviceConnectionType = DeviceConnectionType.WIFI;
                        ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.STATUS_TAB;
                        ConfigData.Instance.SetupPINLater = false;
                        PINHandler.CurrentPIN = string.Empty;
                        // Saves the whole config with the connection type so the selection
                        // persists across restarts.
                        FileHandler.WriteToFile(FileHandler.FileType.DeviceConfig, ConfigData.Instance.SerializeToJson());

                        Intent intent = new Intent(this, typeof(MainActivity));
                        StartActivity(intent);
                        // Cloud updates start only after MainActivity has been launched with the
                        // saved config.
                        HardwareStatusHandler.Instance.StartCloudUpdate();
                    }, true);
            };
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            lp.SetMargins(0, 1, 0, 0);
            item.LayoutParameters = lp;

            // Inserted at index 0, so the newest result appears at the top of the list.
            view.AddView(item, 0);
        }

        /// <summary>
        /// A non-clickable button styled like the result rows, used as a status label.
        /// </summary>
        private void AddLabelItem(LinearLayout view, string data)
        {
            Button item = new Button(this);
            
            item.Text = data;
            item.SetBackgroundColor(Color.White);
            item.SetTextColor(Color.Black);
            item.Gravity = GravityFlags.CenterHorizontal;
            item.Clickable = false;
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            lp.SetMargins(0, 1, 0, 0);
            item.LayoutParameters = lp;

            view.AddView(item, 0);
        }

        /// <summary>
        /// Unlike the result rows, this button keeps its default background, has margins on all
        /// sides and is appended at the end.
        /// </summary>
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
