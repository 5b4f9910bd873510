/*
 * Lets the user pick a cloud-registered device. OnCreate shows a wait dialog and asks
 * DevicePairingHandler for the cloud's device list. On success the dialog is dismissed, a count
 * message is shown and one button is built per serial number. On failure a message is shown whose
 * OK opens SettingFindDeviceMain. Tapping a button sets the serial and the cloud preference at
 * once. Its OK then saves the config file, opens MainActivity on the status tab and starts cloud
 * updates.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.IO;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Framework.Status;
using SeldeNex.App.Status;

namespace LorviTix
{
    /// <summary>
    /// Lists the serial numbers registered in the cloud; tapping one switches the app to a cloud
    /// connection for that device.
    /// </summary>
    [Activity(Label = "@string/btn_setting_network_scan", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SettingFindDeviceCloud : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.finddevicecloud_activity);
            
            Start();
        }

        /// <summary>
        /// Going back always opens SettingFindDeviceMain explicitly instead of relying on the back
        /// stack.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // The next screen is started before the base method calls Finish, so this screen
            // closes only once its replacement is launched.
            Intent intent = new Intent(this, typeof(SettingFindDeviceMain));
            StartActivity(intent);
            return base.OnBackButtonPressed();
        }

        private void Start()
        {
            GetDeviceListFromCloud();
        }

        private void GetDeviceListFromCloud()
        {
            // Both callbacks capture this dialog and dismiss it before showing their own message.
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.wpsconnection_message_wait),
                                                                               GetString(Resource.String.info_network_devicepair_cloud_message),
                                                                               false);
            // The callbacks can run off the UI thread, so each one posts its dialog and view
            // changes to the main looper.
            DevicePairingHandler.GetDevicesFromCloud((list) =>
            {
                new Handler(Looper.MainLooper).Post(() => {
                    dialog.Dismiss();

                    // The plural message is used only when there is more than one device; zero and
                    // one both use the singular text.
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.info_title),
                                                                    string.Format(list.Count > 1 ? GetString(Resource.String.finddevice_cloud_message_search_success_many_device) : GetString(Resource.String.finddevice_cloud_message_search_success), list.Count),
                                                                    GetString(Resource.String.ok),
                                                                    null,
                                                                    true);
                    // The buttons are built while the result message is still open, so they are
                    // already in place when it is closed.
                    ProcessDeviceList(list);
                });
            }, 
            () =>
            {
                new Handler(Looper.MainLooper).Post(() =>
                {
                    dialog.Dismiss();
                    // The failure dialog's OK opens SettingFindDeviceMain, the same screen Back
                    // leads to.
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.wpsconnection_message_wait),
                                                                    GetString(Resource.String.finddevice_cloud_message_search_fail),
                                                                    GetString(Resource.String.ok),
                                                                    () =>
                                                                    {
                                                                        Intent intent = new Intent(this, typeof(SettingFindDeviceMain));
                                                                        StartActivity(intent);
                                                                    },
                                                                    true);
                });
            });
        }

        private void ProcessDeviceList(List<string> list)
        {
            LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.wifiScanList);
            // The list is cleared first so that a repeated fetch does not leave duplicate buttons.
            layout.RemoveAllViews();

            // One button per entry, in the list's order; a serial that appears twice gets two
            // buttons.
            for (int i = 0; i < list.Count; ++i)
            {
                AddItem(layout, list[i]);
            }
        }

        private void AddItem(LinearLayout view, string data)
        {
            // Each button shows the serial number as its text on a white background with black
            // text.
            var itemButton = new Button(this);
            itemButton.Text = data;
            itemButton.SetBackgroundColor(Color.White);
            itemButton.SetTextColor(Color.Black);
            itemButton.Gravity = GravityFlags.CenterVertical;
            // The click captures its own serial in data, so each button configures only the device
            // it shows.
            itemButton.Click += (sender, e) =>
            {
                // Both values are set in memory at once, but they reach the config file only when
                // the OK action below writes it.
                ConfigData.Instance.WebAPISyncSN = data;
                ConfigData.Instance.PreferCloudConnection = true;

                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.info_title),
                                                               string.Format(GetString(Resource.String.finddevice_cloud_message_configured), ConfigData.Instance.WebAPISyncSN),
                                                               GetString(Resource.String.ok),
                                                               () =>
                                                               {
                                                                   // The choice is saved with its connection type
                                                                   // when OK is pressed.
                                                                   ConfigData.Instance.DeviceConnectionType = DeviceConnectionType.CloudServer;
                                                                   // MainActivity reads this index in OnCreate, so it
                                                                   // opens on the status tab.
                                                                   ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.STATUS_TAB;
                                                                   // The config is serialized after the serial,
                                                                   // preference, connection type and tab index are all
                                                                   // set, so the saved file holds all four.
                                                                   FileHandler.WriteToFile(FileHandler.FileType.ConfigData, ConfigData.Instance.SerializeToJson());

                                                                   Intent intent = new Intent(this, typeof(MainActivity));
                                                                   StartActivity(intent);
                                                                   // Cloud updates start after MainActivity is
                                                                   // launched, with the cloud connection type already
                                                                   // set.
                                                                   HardwareStatusHandler.Instance.StartCloudUpdate();
                                                               },
                                                               true);
            };

            // Each button fills the layout's width and takes MatchParent height as well.
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            // A 1 pixel top margin separates the stacked buttons with a thin gap.
            lp.SetMargins(0, 1, 0, 0);
            itemButton.LayoutParameters = lp;
            
            // Buttons are appended below earlier ones, so they stack in list order.
            view.AddView(itemButton);
        }
    }
}
