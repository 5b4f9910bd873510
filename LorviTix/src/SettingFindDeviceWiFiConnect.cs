/*
 * Lists the Wi-Fi networks a device can see and sends the device the SSID and password the user
 * picks. When the screen is created, RetrieveWifiList chooses the device address: the default
 * hotspot IP when ConfigData says the phone must join the device's access point, otherwise the
 * saved server IP. It then validates the port, stores it in ConfigData, and requests the list over
 * a socket. ProcessData draws the reply as one button per SSID followed by a scan-again button.
 * Tapping an SSID saves it, asks for a password, and SendConnectWiFiRequest sends both to the port
 * saved earlier. Socket callbacks post all UI work to the main looper.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Content;
using Android.Views;
using Android.Content.PM;
using System.Collections.Generic;

using SeldeNex.App.Framework.Network;
using SeldeNex.App.AppData;
using SeldeNex.SocketConnections;

namespace LorviTix {
    [Activity(Label = "@string/setting_wifi_list", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingFindDeviceWiFiConnect : ActivityWithBackButton {
        protected override bool OnBackButtonPressed() {
            // The back target follows the flow that led here: BLE discovery when joining the
            // device's access point, and network settings otherwise.
            if (ConfigData.Instance.NeedToConnectToAP) {
                Intent intent = new Intent(this, typeof(SettingFindDeviceWithBle));
                StartActivity(intent);
            } else {
                Intent intent = new Intent(this, typeof(SettingNetworkSettingActivity));
                StartActivity(intent);
            }
            return base.OnBackButtonPressed();
        }

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.setting_find_device_wifi_list);
            Start();
        }

        /// <summary>
        /// Each closure captures its own ssid, so a tapped button saves its own network name to
        /// ConfigData.
        /// </summary>
        private void AddItem(LinearLayout view, string ssid) {
            Button item = new Button(this);
            item.Text = ssid;
            item.SetBackgroundColor(Color.White);
            item.SetTextColor(Color.Gray);
            item.Gravity = GravityFlags.CenterVertical;
            item.Click += delegate {
                ConfigData.Instance.WiFiSSIDToConnect = ssid;
                // The SSID is inserted into the prompt text. Cancelling sends nothing, but
                // WiFiSSIDToConnect has already been overwritten.
                MessageDialogHandler.ShowMessageWithOneEditText(GetString(Resource.String.popup_WiFi_connect_status), string.Format(GetString(Resource.String.popup_Enter_WiFi_password), ssid),
                GetString(Resource.String.popup_OK), (password) => {
                    SendConnectWiFiRequest(password);
                },
                is_cancelable: true,
                GetString(Resource.String.popup_Cancel));
            };

            LinearLayout.LayoutParams layout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // A one-unit top margin separates adjacent SSID buttons; the scan-again button uses
            // five.
            layout.SetMargins(0, 1, 0, 0);
            item.LayoutParameters = layout;

            view.AddView(item);
        }

        private void AddScanAgainButton(LinearLayout view, string text) {
            Button item = new Button(this);
            item.Text = text;
            item.SetBackgroundColor(Color.White);
            item.SetTextColor(Color.Red);
            item.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
            item.Click += delegate {
                RetrieveWifiList();
            };

            LinearLayout.LayoutParams layout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layout.SetMargins(0, 5, 0, 0);
            item.LayoutParameters = layout;

            view.AddView(item);
        }

        /// <summary>
        /// The last array element is the text of the scan-again button, not an SSID. For example,
        /// ["Home","Office",label] gives buttons for Home and Office and then the label.
        /// RetrieveWifiList always appends that label, so the array has at least one element.
        /// </summary>
        private void ProcessData(string[] ssids) {
            LinearLayout view = FindViewById<LinearLayout>(Resource.Id.ListView);
            // Rescanning rebuilds the list from scratch, so earlier buttons do not pile up.
            view.RemoveAllViews();

            for (int index = 0; index < ssids.Length - 1; index++) {
                AddItem(view, ssids[index]);
            }

            AddScanAgainButton(view, ssids[ssids.Length - 1]);
        }

        private async void RetrieveWifiList() {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.popup_WiFi_get_list), GetString(Resource.String.popup_Please_wait), false);

            string ip_to_use = string.Empty;
            if (ConfigData.Instance.NeedToConnectToAP) {
                ip_to_use = ConfigData.s_default_hotspot_ip;
            } else {
                ip_to_use = ConfigData.Instance.ServerIP;
            }

            await System.Threading.Tasks.Task.Delay(100);

            int port_to_use = ConfigData.s_default_server_port;
            try {
                // The validated port is saved so that SendConnectWiFiRequest, which reads
                // ServerPort and does not validate again, uses the same port.
                port_to_use = await DevicePairingHandler.ValidatePort(ip_to_use);
                ConfigData.Instance.ServerPort = port_to_use;
            } catch (System.Exception) {
                // trouble
                new Handler(Looper.MainLooper).Post(() => {
                    dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.popup_fail_connect_to_device), GetString(Resource.String.popup_fail_connect_device_cause),
                    GetString(Resource.String.popup_OK), () => {
                        Intent intent = new Intent(this, typeof(SettingFindDeviceWithBle));
                        StartActivity(intent);
                    }, is_cancelable: true);
                });
                // On failure no socket request is made, and the dialog's OK button sends the user
                // back to BLE discovery.
                return;
            }
            // args: ip, port, request wifi info, callback on receiving data, callback on exceptions, delay between connecting and sending
            SocketConnectionHandler.ConnectToSocket(ip_to_use, port_to_use, new SocketConnectionMessage {
                CMD = SocketConnectionCMD.GetWifiList
            }, (received_message) => {
                // A reply with any other command is ignored, and the wait dialog stays open.
                if (received_message.CMD == SocketConnectionCMD.SendingWiFiList) {
                    // get data
                    new Handler(Looper.MainLooper).Post(() => {
                        dialog.Dismiss();

                        List<string> ssids = received_message.ExConInfo.SSIDs;
                        // The label is appended to the received list itself, then copied to an
                        // array for ProcessData.
                        ssids.Add(GetString(Resource.String.setting_no_wifi));
                        ProcessData(ssids.ToArray());
                    });
                }
            }, (exception) => {
                // A NullReferenceException shows no failure message; only the wait dialog goes.
                if (exception is System.NullReferenceException) {
                    new Handler(Looper.MainLooper).Post(() => dialog.Dismiss());
                    return;
                }
                new Handler(Looper.MainLooper).Post(() => {
                    dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.popup_fail_connect_to_device), GetString(Resource.String.popup_fail_connect_device_cause),
                    GetString(Resource.String.popup_OK), () => {
                        Intent intent = new Intent(this, typeof(SettingFindDeviceWithBle));
                        StartActivity(intent);
                    }, is_cancelable: true);
                });
            }, -1);
        }

        private void SendConnectWiFiRequest(string password) {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.popup_connecting_WiFi), GetString(Resource.String.popup_WiFiConnect_status_content), false);
            // The password is stored in ConfigData first, and the request below reads it back from
            // there.
            ConfigData.Instance.WiFiPassword = password;

            string ip_to_use = string.Empty;
            if (ConfigData.Instance.NeedToConnectToAP) {
                ip_to_use = ConfigData.s_default_hotspot_ip;
            } else {
                ip_to_use = ConfigData.Instance.ServerIP;
            }

            // This uses the ServerPort that RetrieveWifiList validated earlier.
            SocketConnectionHandler.ConnectToSocket(ip_to_use, ConfigData.Instance.ServerPort, new SocketConnectionMessage {
                CMD = SocketConnectionCMD.SendingConnectWiFiRequest,
                ExConInfo = new SeldeNex.App.Status.ExternalConnectionInformation {
                    WiFiSSID = ConfigData.Instance.WiFiSSIDToConnect,
                    WiFiPWD = ConfigData.Instance.WiFiPassword
                }
            }, (received_message) => {
                if (received_message.CMD == SocketConnectionCMD.WiFiConnectSucceed) {
                    new Handler(Looper.MainLooper).Post(() => {
                        dialog.Dismiss();
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.popup_WiFi_connect_status), GetString(Resource.String.popup_WiFiConnect_status_success),
                        GetString(Resource.String.popup_OK), () => {
                            // After a successful connect, pressing OK moves on to
                            // SettingFindDeviceMain.
                            Intent i = new Intent(this, typeof(SettingFindDeviceMain));
                            StartActivity(i);
                        }, is_cancelable: true);
                    });
                } else {
                    // Any reply other than success is treated as failure.
                    new Handler(Looper.MainLooper).Post(() => {
                        dialog.Dismiss();
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.popup_Wifi_config_fail), GetString(Resource.String.popup_WiFiConnect_status_fail),
                        GetString(Resource.String.popup_OK));
                    });
                }
            }, (exception) => {
                // A socket error shows the same failure message as an unsuccessful reply and keeps
                // the user here to try another network. A list-retrieval failure, by contrast,
                // goes back to BLE discovery.
                new Handler(Looper.MainLooper).Post(() => {
                    dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.popup_Wifi_config_fail), GetString(Resource.String.popup_WiFiConnect_status_fail),
                    GetString(Resource.String.popup_OK));
                });
            }, -1);
        }

        private void Start() {
            RetrieveWifiList();
        }
    }
}
