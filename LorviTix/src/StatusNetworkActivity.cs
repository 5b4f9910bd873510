/*
 * Shows, in one text view, how the system is connected to the network, based on the device
 * connection type held in ConfigData. Direct, Cloud and other types get a fixed message at once.
 * The WiFi type probes the server on a pool thread with a ping and then a system-info request, and
 * posts a colored result to the main looper. The back button is disabled while that probe runs,
 * and pressing it returns to MainActivity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Android.Util;
using ObviVex.App.Framework.Commons;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;
using SeldeNex.SocketConnections;
using System.Threading.Tasks;

namespace LorviTix
{
    [Activity(Label = "@string/setting_wifi_setup", ScreenOrientation = ScreenOrientation.Portrait)]
	public class StatusNetworkActivity : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.status_network_activity);
            Start();
        }

        private void Start()
        {
            // The starting state is waiting text in black with back enabled, and each branch below
            // replaces it.
            TextView txt_status = FindViewById<TextView>(Resource.Id.textView_NetworkStatus);
            txt_status.Text = GetString(Resource.String.app_wait_connect);
            txt_status.SetTextColor(Color.Black);
            SetBackButtonEnable(true);

            // Background status updates are paused unless the current tab index is the status tab.
            if (ConfigData.Instance.CurrentUITabIndex != (int)ConfigData.TabOrder.STATUS_TAB)
            {
                HardwareStatusHandler.Instance.PauseBackgroundUpdate();
            }

            if(ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Direct)
            {
                txt_status.Text = GetString(Resource.String.general_connected_to_system);
                txt_status.SetTextColor(Color.Orange);
            }
            else if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.WiFi)
            {
                // Disabled for the probe; each outcome posted below turns it back on.
                SetBackButtonEnable(false);
                Task.Run(() =>
                {
                    // The server must answer this ping before any socket request is made; if it
                    // does not, the orange fallback message is shown.
                    if (NetworkConnect.Ping(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort, 1000))
                    {
                        // Reaching the server here clears the need to connect to the access point.
                        ConfigData.Instance.NeedToConnectToAP = false;

                        SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
                            new SocketConnectionMessage(){ CMD = SocketConnectionCMD.GetSystemInfo_Req},
                        (SocketConnectionMessage received_data) =>
                        {
                            // Any reply other than Error is read as system info.
                            if (received_data.CMD != SocketConnectionCMD.Error)
                            {
                                // Compatibility data is refreshed from this reply before the check
                                // that follows.
                                ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.SyncSystemInformation(received_data.SystemStatus);
                                string ssid = string.Empty;
                                bool connected = false;
                                // If the check passes, the LAN name and LAN state come from this
                                // reply. Otherwise WiFi state comes from it, and the SSID needs a
                                // second, blocking GetExConfigs request on this thread.
                                if (ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.CheckStatusCompability(CompatibilityHandler.StatusCompatibleType.LAN_D0))                                   
                                {
                                    ssid = received_data.SystemStatus.ConnectionStatus.LANConnectionName;
                                    connected = received_data.SystemStatus.ConnectionStatus.IsLANAccessable;
                                }
                                else
                                {
                                    connected = received_data.SystemStatus.ConnectionStatus.IsWIFIAccessable;
                                    SocketConnectionMessage data2 = SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
                                        new SocketConnectionMessage() { CMD = SocketConnectionCMD.GetExConfigs_Req });
                                    ssid = data2.ExConInfo.WiFiSSID;
                                }
                                // When connected, the text is the latest-AP string, a space and
                                // then the name (a name of Home ends the text with " Home"), shown
                                // in green. When not connected, it is the can't-find text in red.
                                new Handler(Looper.MainLooper).Post(() => {
                                    if (!connected)
                                    {
                                        txt_status.Text = GetString(Resource.String.setting_wifi_can_not_find);
                                        txt_status.SetTextColor(Color.Red);
                                    }
                                    else
                                    {
                                        txt_status.Text = string.Format("{0} {1}", GetString(Resource.String.general_latest_connect_to_ap), ssid);
                                        txt_status.SetTextColor(Color.Green);
                                    }
                                    SetBackButtonEnable(true);
                                });
                            }
                            else
                            {
                                // An Error reply, a socket exception and a failed ping all show
                                // the same orange fallback text.
                                new Handler(Looper.MainLooper).Post(() => {
                                    txt_status.Text = GetString(Resource.String.status_network_failed_but_no_problem);
                                    txt_status.SetTextColor(Color.Orange);
                                    SetBackButtonEnable(true);
                                });
                            }
                        },
                        (Exception ex) =>
                        {
                            new Handler(Looper.MainLooper).Post(() => {
                                txt_status.Text = GetString(Resource.String.status_network_failed_but_no_problem);
                                txt_status.SetTextColor(Color.Orange);
                                SetBackButtonEnable(true);
                            });
                        });
                    }
                    else
                    {
                        new Handler(Looper.MainLooper).Post(() => {
                            txt_status.Text = GetString(Resource.String.status_network_failed_but_no_problem);
                            txt_status.SetTextColor(Color.Orange);
                            SetBackButtonEnable(true);
                        });
                    }
                });
            }
            else if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Cloud)
            {
                // A Cloud connection makes no probe and shows the fallback text at once.
                txt_status.Text = GetString(Resource.String.status_network_failed_but_no_problem);
                txt_status.SetTextColor(Color.Orange);
            }
            else
            {
                // Any other connection type shows the tutorial prompt.
                txt_status.Text = GetString(Resource.String.general_go_tutorial);
                txt_status.SetTextColor(Color.Black);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // MainActivity is started before the base handling runs, and the base result is
            // returned unchanged.
            var intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);

            return base.OnBackButtonPressed();
        }
    }
}
