/*
 * Shows whether the device's cloud link is up as one colored status line. Start first shows a
 * verifying text, then decides by ConfigData.Instance.DeviceConnectionType. LANCloud needs IoT Hub
 * access plus LAN or Wi-Fi access in the ready status, and Cloud needs a recent status date. Local
 * always shows as disconnected, and any other type shows a not-used text instead. The result is
 * green for connected and red for disconnected.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Content;
using Android.Views;
using Android.Content.PM;
using System;

using SeldeNex.App;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.AppData;
using SeldeNex.SocketConnections;
using SeldeNex.App.Status;

namespace LorviTix
{
    [Activity(Label = "@string/setting_cloud_status", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StatusCloudActivity : ActivityWithBackButton
    {

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.status_show_cloud);
            Start();
        }

        private void Start()
        {
            TextView view = FindViewById<TextView>(Resource.Id.CloudStatusValue);
            view.Text = GetString(Resource.String.setting_status_verifying);
            view.SetTextColor(Color.Black);

            // The flag stays false if no callback sets it, so a missing ready status shows as
            // disconnected.
            bool is_cloud_connected = false;
            try {
                if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.LANCloud) {
                    // The flag is read after WorkWithReadyStatus returns, so only a callback that
                    // runs before then affects the text.
                    HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                        is_cloud_connected = status.ConnectionStatus.IsIOTHubAccessable && (status.ConnectionStatus.IsLANAccessable || status.ConnectionStatus.IsWIFIAccessable);
                    });
                }
                else if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Cloud) {
                    DateTime updated_time = DateTime.MinValue;
                    HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                        updated_time = status.Date;
                    });
                    
                    // DateTime.UtcNow is compared with status.Date, so the result depends on that
                    // date being UTC. If no ready status runs the callback, updated_time stays at
                    // MinValue, so the cloud is reported as disconnected.
                    if ((DateTime.UtcNow - updated_time).TotalMinutes < HardwareStatusHandler.s_float_cloud_connection_detection_time) {
                        is_cloud_connected = true;
                    } else {
                        is_cloud_connected = false;
                    }
                }
                else if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Local){
                    is_cloud_connected = false;
                }
                else {
                    is_cloud_connected = false;
                    view.Text = GetString(Resource.String.setting_status_notused);
                    view.SetTextColor(Color.Black);
                    // The early return keeps the final connected or disconnected text from
                    // overwriting the not-used text.
                    return;
                }

            }
            catch (Exception e) {
                // Any exception while reading the status is logged and shown as disconnected.
                LowLevelExceptionHandler.HandleException(e, "Start", "StatusCloudActivity", "LorviTix");
                is_cloud_connected = false;
            }
           
            view.Text = is_cloud_connected ? GetString(Resource.String.setting_status_connected) : GetString(Resource.String.setting_status_disconnected);
            view.SetTextColor(is_cloud_connected ? Color.Green : Color.Red);
        }
        protected override bool OnBackButtonPressed() {
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            return base.OnBackButtonPressed();
        }
    }

}
