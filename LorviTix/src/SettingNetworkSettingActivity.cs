/*
 * Reads the controller's installer setting, lets the user switch its IoT connection flag, and
 * writes it back. SyncNetworkSetting pings the server, requests the installer setting over a
 * socket, keeps the reply in m_isBufferedInstallerSetting and sets the switch from its flag. Once
 * the user has logged in, the next button runs ApplyNetworkSetting. When the switch is on, it
 * first asks the web API for IoT hub details and turns them into a connection string. It then
 * sends the same buffered object back with the new flag and a fresh UTC timestamp, with view
 * changes from background callbacks posted to the main looper.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using ObviVex.App.Exceptions;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Exceptions;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Framework.SystemMessage;
using SeldeNex.App.Resources.Lang;
using SeldeNex.Presentation;
using SeldeNex.SocketConnections;

namespace LorviTix
{
    [Activity(Label = "@string/setting_network")]
    public class SettingNetworkSettingActivity : ActivityWithTwoButtons
    {
        /// <summary>
        /// Holds the installer setting from the last valid reply, and is cleared to null at the
        /// start of each sync. Until a reply arrives, ApplyNetworkSetting has no object to update,
        /// so its write throws into the catch-all and shows the connection-failure dialog.
        /// </summary>
        private InstallerSettings m_isBufferedInstallerSetting;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The button texts are set before base.OnCreate so they are in place before the base
            // class runs its own setup.
            OverrideTextOnLeft(this.GetString(Resource.String.text_btn_previous));
            OverrideTextOnRight(this.GetString(Resource.String.text_btn_next));

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.layout_setting_network);

            FindViewById<Button>(Resource.Id.button_ssid_setting).Click += (s, e) =>
            {
                // The shared configuration flag is cleared before the Wi-Fi connect screen is
                // started.
                ConfigData.Instance.NeedToConnectToAP = false;
                Intent a = new Intent(this, typeof(SettingFindDeviceWiFiConnect));
                this.StartActivity(a);
            };

            Start();
        }

        private void Start()
        {
            SyncNetworkSetting();
        }

        protected override void OnNextButtonPressed()
        {
            // The base handler runs first. Saving is allowed only after login; otherwise a
            // non-cancelable dialog sends the user to account setup.
            base.OnNextButtonPressed();

            if (ConfigData.Instance.HasLoggedIn == true)
            {
                ApplyNetworkSetting();
            }
            else
            {
                MessageDialogHandler.ShowMessageWithOneButton(
                    this.GetString(Resource.String.title_connection_fail),
                    this.GetString(Resource.String.message_login_not_completed),
                    this.GetString(Resource.String.text_btn_ok),
                    new Action(() =>
                    {
                        Intent a = new Intent(this, typeof(SettingAccountSetup));
                        this.StartActivity(a);
                    }),
                    is_cancelable: false);
            }
        }

        protected override void OnPreButtonPressed()
        {
            // After the base handler, the previous button always leaves for MainActivity.
            base.OnPreButtonPressed();

            Intent a = new Intent(this, typeof(MainActivity));
            this.StartActivity(a);
        }

        /// <summary>
        /// Being async void, the caller does not wait for it. The loading dialog stays up until a
        /// callback dismisses it, while the network work runs inside Task.Run, off the main thread.
        /// </summary>
        private async void SyncNetworkSetting()
        {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(
                this.GetString(Resource.String.title_loading),
                this.GetString(Resource.String.message_loading));

            m_isBufferedInstallerSetting = null;

            await System.Threading.Tasks.Task.Run(() =>
            {
                // Checks reachability first with a 500 ms timeout and 2 retries. If that fails, no
                // socket request is made and the else branch shows the failure dialog.
                if (NetworkConnect.Ping(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort, timeout: 500, retry: 2))
                {
                    SocketConnectionHandler.ConnectToSocket(
                        ConfigData.Instance.ServerIP,
                        ConfigData.Instance.ServerPort,
                        new SocketConnectionMessage() { CMD = SocketConnectionCMD.REQUEST_SETTING_INSTALLER },
                        (reply) =>
                        {
                            if (reply.CMD != SocketConnectionCMD.INVALID)
                            {
                                // The reply's setting object is kept as is; ApplyNetworkSetting
                                // later changes it and sends it back.
                                m_isBufferedInstallerSetting = reply.InstallerSetting;

                                // GetValueOrDefault turns a missing flag into false. Only this
                                // bool, read on the callback's thread, is passed into the posted
                                // action.
                                bool is_on = m_isBufferedInstallerSetting.IoTConnectionSetup.GetValueOrDefault();
                                new Handler(Looper.MainLooper).Post(() =>
                                {
                                    dialog.Dismiss();
                                    FindViewById<Switch>(Resource.Id.switch_connection_enable).Checked = is_on;
                                });
                            }
                            else
                            {
                                // Thrown so the socket handler passes it to the error callback
                                // below, which closes the loading dialog.
                                throw new Exception("Error!");
                            }

                            return;
                        },
                        (e) =>
                        {
                            // Reached for connection errors and for the INVALID reply thrown
                            // above. The user goes back to MainActivity after OK.
                            new Handler(Looper.MainLooper).Post(() =>
                            {
                                dialog.Dismiss();
                                MessageDialogHandler.ShowMessageWithOneButton(
                                this.GetString(Resource.String.title_timeout),
                                this.GetString(Resource.String.message_socket_fail),
                                this.GetString(Resource.String.text_btn_ok),
                                new Action(() =>
                                {
                                    Intent a = new Intent(this, typeof(MainActivity));
                                    this.StartActivity(a);
                                }),
                                is_cancelable: true);
                            });
                        });
                }
                else
                {
                    // Reached when the ping fails, before any socket request is made.
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        dialog.Dismiss();
                        //Cannot connect to server
                        MessageDialogHandler.ShowMessageWithOneButton(
                        this.GetString(Resource.String.title_timeout),
                        this.GetString(Resource.String.message_socket_fail),
                        this.GetString(Resource.String.text_btn_ok),
                        new Action(() =>
                        {
                            Intent a = new Intent(this, typeof(MainActivity));
                            this.StartActivity(a);
                        }),
                        is_cancelable: true);
                    });
                }
            });
        }

        /// <summary>
        /// Builds the IoT hub connection string when the switch is on, then sends it to the
        /// controller with the flag and timestamp.
        /// </summary>
        private async void ApplyNetworkSetting()
        {
            // Shown at once and closed by whichever of the success dialog, on_fail or the
            // installation branch runs.
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(
                this.GetString(Resource.String.title_processing),
                this.GetString(Resource.String.message_loading));

            // Cannot connect to the controller: the same message for a failed call, a refused
            // reply and any other error.
            Action<Exception> on_fail = (e) =>
            {
                // on_fail ignores its argument, so it can be called with null for a refused reply.
                new Handler(Looper.MainLooper).Post(() =>
                {
                    dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(
                        this.GetString(Resource.String.title_timeout),
                        this.GetString(Resource.String.message_socket_fail),
                        this.GetString(Resource.String.text_btn_ok),
                        null,
                        is_cancelable: true);
                });
            };

            try
            {
                // Waits five seconds with the processing dialog showing. The switch is read after
                // this wait, so its state at that moment is what gets saved.
                await System.Threading.Tasks.Task.Delay(5000);

                var iotconnection_switch = FindViewById<Switch>(Resource.Id.switch_connection_enable);
                bool iot_connection_enabled = iotconnection_switch.Checked;

                // With the switch off, the connection string stays empty and no web API call is
                // made. With it on, an empty result means the hub details could not be obtained,
                // and it is turned into an exception so that on_fail handles it.
                string iotconnection = string.Empty;
                if (iot_connection_enabled == true)
                {
                    iotconnection = await StartConnectDeviceToIoTHub();
                    if (iotconnection.Equals(string.Empty))
                    {
                        throw new Exception("Error!");
                    }
                }

                // The buffered setting from the sync is updated in place, with the timestamp in
                // UTC and the flag from the switch. If it is still null, this throws into the
                // catch-all below.
                m_isBufferedInstallerSetting.DateTimeUpdated = DateTime.UtcNow;
                m_isBufferedInstallerSetting.IoTConnectionSetup = iot_connection_enabled;

                // The same on_fail action is passed through as the socket error callback.
                SocketConnectionHandler.ConnectToSocket(
                    ConfigData.Instance.ServerIP,
                    ConfigData.Instance.ServerPort,
                    new SocketConnectionMessage() { CMD = SocketConnectionCMD.REQUEST_UPDATE_SETTING_INSTALLER, InstallerSetting = m_isBufferedInstallerSetting, IoTConnectionString = iotconnection },
                    async (reply) =>
                    {
                        // A refused reply shows the same failure dialog as a connection error. The
                        // success dialog returns to MainActivity when dismissed with OK.
                        if (reply.CMD != SocketConnectionCMD.INVALID)
                        {
                            await System.Threading.Tasks.Task.Run(() =>
                            {
                                new Handler(Looper.MainLooper).Post(() =>
                                {
                                    dialog.Dismiss();
                                    MessageDialogHandler.ShowMessageWithOneButton(
                                        this.GetString(Resource.String.title_process_success),
                                        this.GetString(Resource.String.message_setting_applied),
                                        this.GetString(Resource.String.text_btn_ok),
                                        new Action(() =>
                                        {
                                            Intent a = new Intent(this, typeof(MainActivity));
                                            this.StartActivity(a);
                                        }),
                                        is_cancelable: true);
                                });
                            });
                        }
                        else
                        {
                            on_fail(null);
                        }

                        return;
                    },
                    on_fail);
            }
            catch (NoInstallationException e)
            {
                // NoInstallationException can come from StartConnectDeviceToIoTHub, which rethrows
                // it. Installer users get a yes/no dialog whose yes opens a web page in the
                // browser, and other users get an OK-only dialog; neither leaves this screen.
                new Handler(Looper.MainLooper).Post(() =>
                {
                    dialog.Dismiss();

                    if (ConfigData.Instance.IsUserInstaller == true)
                    {
                        MessageDialogHandler.ShowMessageWithTwoButtons(
                        this.GetString(Resource.String.title_need_create_installation),
                        this.GetString(Resource.String.message_not_attach_to_installation_staff),
                        this.GetString(Resource.String.text_btn_yes),
                        this.GetString(Resource.String.text_btn_no),
                        is_cancelable: true,
                        cb_func_1: new Action(() =>
                        {
                            Android.Net.Uri uri = Android.Net.Uri.Parse("https://portal.example");
                            Intent intent = new Intent(Intent.ActionView, uri);
                            this.StartActivity(intent);
                        }));
                    }
                    else
                    {
                        MessageDialogHandler.ShowMessageWithOneButton(
                       this.GetString(Resource.String.title_need_create_installation),
                       this.GetString(Resource.String.message_not_attach_to_installation_user),
                       this.GetString(Resource.String.text_btn_ok),
                       null,
                       is_cancelable: true);
                    }

                });
            }
            catch (Exception e)
            {
                on_fail(e);
            }
        }

        /// <summary>
        /// Asks the web API for IoT hub details for the configured serial number and cloud user,
        /// and returns a connection string or an empty string. A null answer, an answer whose
        /// Success is not true, or any exception other than NoInstallationException gives an empty
        /// string. NoInstallationException is rethrown so ApplyNetworkSetting can reach its
        /// dedicated handler.
        /// </summary>
        private async System.Threading.Tasks.Task<string> StartConnectDeviceToIoTHub()
        {
            try
            {
                NetworkConnect.WebAPIReceivedData info = await NetworkConnect.ContactWebAPI(NetworkConnect.APIType.Leia_Azure_IoTHub,
                   new NetworkConnect.WebAPIRequest()
                   {
                       SerialNumber = ConfigData.Instance.WebAPISyncSN,
                       Username = ConfigData.Instance.CloudUsername
                   });

                if (info != null && info.Success == true)
                {
                    return ProcessReceivedData(ConfigData.Instance.WebAPISyncSN, info.ProductIoTHubInfoDTO);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (NoInstallationException e)
            {
                throw e;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Formats a connection string that uses the serial number as the device ID. For example,
        /// host "h", serial "S1" and key "k" give "HostName=h;DeviceId=S1;SharedAccessKey=k". A
        /// null received object throws on member access and yields an empty string, which the
        /// caller treats as failure.
        /// </summary>
        private string ProcessReceivedData(string sn, NetworkConnect.LeiaIoTHubInfoDTO received)
        {
            try
            {
                return String.Format("HostName={0};DeviceId={1};SharedAccessKey={2}", received.HostName, sn, received.IotHubPrimaryKey);
            }
            catch (NoInstallationException e)
            {
                throw e;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private class DeviceProvisionData
        {
            public string Error { get; set; }

            public string HostName { get; set; }

            public string Token { get; set; }
        }
    }


}
