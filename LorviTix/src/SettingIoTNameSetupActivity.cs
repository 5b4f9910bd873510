/*
 * Lets the user pick one of the controller's IoT devices by ID and give it a new name. Start asks
 * the controller for the device list over a socket while a loading dialog shows. The reply
 * refreshes the lists kept by DLoadListHandler, and the socket callback then posts work to the
 * main looper. That work is either a no-device dialog that leads back to MainActivity or SetupUI,
 * which fills the spinner with IDs. The save button passes the chosen ID and the typed name to
 * SetIoTDeviceName, which checks the name against the current name list and sends an update
 * request, reporting each outcome in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Exceptions;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Resources.Lang;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;

namespace LorviTix
{
    [Activity(Label = "@string/setting_iot_setup", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingIoTNameSetupActivity : ActivityWithBackButton
    {
        /// <summary>
        /// Wires the save button, then starts loading the device list. The spinner stays empty
        /// until the callback in SyncIoTDeviceName runs SetupUI.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.layout_setting_iot_setup);

            FindViewById<Button>(Resource.Id.button_iot_setup_save).Click += (s, e) =>
            {
                var id_text = FindViewById<EditText>(Resource.Id.edittext_iot_setup_name);
                var spin = FindViewById<Spinner>(Resource.Id.spinner_iot_setup_id);
                // The spinner's selected item is the device ID string placed there by SetupUI, and
                // the text box holds the new name. Both are read at click time, not when the
                // selection changed.
                SetIoTDeviceName((string)spin.SelectedItem, id_text.Text);
            };

            Start();
        }

        protected override bool OnBackButtonPressed()
        {
            // Opens MainActivity explicitly before handing back to the base class, whose return
            // value is passed through unchanged.
            Intent a = new Intent(this, typeof(MainActivity));
            this.StartActivity(a);

            return base.OnBackButtonPressed();
        }

        private void Start()
        {
            SyncIoTDeviceName();
        }

        /// <summary>
        /// Runs on the main looper after the device lists are loaded. SyncIoTDeviceName posts it
        /// only when the name list is non-empty, so name_list[0] below has an entry.
        /// </summary>
        private void SetupUI()
        {
            try
            {
                var spin = FindViewById<Spinner>(Resource.Id.spinner_iot_setup_id);
                // Spinner items come from the ID list. The closed spinner uses item_lang, and the
                // open list uses the platform drop-down layout.
                List<string> id_list = DLoadListHandler.GetIoTDeviceIDList();
                ArrayAdapter ad = new ArrayAdapter(this, Resource.Layout.item_lang, id_list);
                ad.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spin.Adapter = ad;
                spin.ItemSelected += (s, e) =>
                {
                    // The name is looked up at the same index as the chosen ID, so this relies on
                    // the name list and the ID list being in the same order. Picking the third ID
                    // (position 2) shows the third name.
                    string n = DLoadListHandler.GetIoTDeviceList()[e.Position];
                    FindViewById<TextView>(Resource.Id.textview_iot_setup_name_title).Text = n;
                    FindViewById<EditText>(Resource.Id.edittext_iot_setup_name).Text = n;
                };
                spin.SetSelection(0);
                // The first device's name is also written directly, so the fields are filled at
                // once rather than only when the selection event arrives.
                List<string> name_list = DLoadListHandler.GetIoTDeviceList();
                FindViewById<TextView>(Resource.Id.textview_iot_setup_name_title).Text = name_list[0];
                FindViewById<EditText>(Resource.Id.edittext_iot_setup_name).Text = name_list[0];

            }
            catch (Exception e)
            {
                // Any failure while building the UI is logged with this method's location. It is
                // then shown as a dialog whose button goes back to MainActivity.
                ExceptionHandler.HandleException(new ExceptionProperties() { ThrownException = e, ExceptionLocation = new ExceptionLocation() { Method = "SetupUI", Class = "SettingIoTNameSetupActivity", NameSpace = "LorviTix" } });

                MessageDialogHandler.ShowMessageWithOneButton(
                    this.GetString(Resource.String.title_timeout),
                    this.GetString(Resource.String.message_ping_fail),
                    this.GetString(Resource.String.text_btn_ok),
                    new Action(() =>
                    {
                        Intent a = new Intent(this, typeof(MainActivity));
                        this.StartActivity(a);
                    }),
                    is_cancelable: true);
            }
        }

        private void SyncIoTDeviceName()
        {
            // The dialog variable is captured by every callback below, so whichever path finishes
            // is the one that closes it.
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(
                this.GetString(Resource.String.title_loading),
                this.GetString(Resource.String.message_loading));

            SocketConnectionHandler.ConnectToSocket(
                ConfigData.Instance.ServerIP,
                ConfigData.Instance.ServerPort,
                new SocketConnectionMessage() { CMD = SocketConnectionCMD.REQUEST_IOT_DEVICE_NAME },
                (respond) =>
                {
                    try
                    {
                        // A reply whose CMD is INVALID counts as a failed request. Any other reply
                        // carries a SystemStatus, from which the shared device lists are
                        // refreshed.
                        if (respond.CMD != SocketConnectionCMD.INVALID)
                        {
                            DLoadListHandler.UpdateIoTDeviceList(respond.SystemStatus);
                        }
                        else
                        {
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
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions thrown while updating the lists are logged and swallowed, so
                        // control still reaches the empty-list check below.
                        ExceptionHandler.HandleException(new ExceptionProperties() { ThrownException = e, ExceptionLocation = new ExceptionLocation() { Method = "SyncIoTDeviceName", Class = "SettingIoTNameSetupActivity", NameSpace = "LorviTix" } });
                    }

                    // Checked after every reply, valid or not, so it judges whatever list
                    // DLoadListHandler holds now. An empty list means there is nothing to rename,
                    // and the user is sent back to MainActivity.
                    if (DLoadListHandler.GetIoTDeviceList().Count == 0)
                    {
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            dialog.Dismiss();
                            MessageDialogHandler.ShowMessageWithOneButton(
                                this.GetString(Resource.String.title_no_iot_device),
                                this.GetString(Resource.String.message_no_iot_device),
                                this.GetString(Resource.String.text_btn_ok),
                                new Action(() =>
                                {
                                    Intent a = new Intent(this, typeof(MainActivity));
                                    this.StartActivity(a);
                                }),
                                is_cancelable: true);
                        });

                        return;
                    }
                    else
                    {
                        // UI setup
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            dialog.Dismiss();

                            // SetupUI runs only after the loading dialog has closed, inside the
                            // same posted action on the main looper.
                            SetupUI();
                        });
                    }

                    return;
                },
                (e) =>
                {
                    // Android will raise the exception described in:
                    // https://www.codeproject.com/Questions/994029/Android-Handling-Network-on-Main-Thread-Exception
                    // Even through I already handle this by setting up a new thread to execute the code.
                    // Perhaps the lamda will set back to the main thread automatically.
                    // So use Handler to process the UI handling, and to fix it.
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // Reached when the socket connection itself fails. OK on the dialog
                        // returns to MainActivity.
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

        /// <summary>
        /// Checks and saves a name for the device with the given ID. The name is rejected when it
        /// is empty or equals any name in the current list, including the device's own unchanged
        /// name. For example, with names "A" and "B", typing "B" for either device shows the
        /// process-fail dialog and sends nothing.
        /// </summary>
        private void SetIoTDeviceName(string id, string new_name)
        {
            // Validation
            List<string> id_list = DLoadListHandler.GetIoTDeviceList();
            if (new_name.Equals(string.Empty) == false && id_list.Contains(new_name) == false)
            {
                // Valide
                AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(
                this.GetString(Resource.String.title_saving),
                this.GetString(Resource.String.message_loading));

                // The request carries a SystemStatus holding a single IoTDevice with the chosen ID
                // and the new name.
                SocketConnectionHandler.ConnectToSocket(
                    ConfigData.Instance.ServerIP,
                    ConfigData.Instance.ServerPort,
                    new SocketConnectionMessage() { CMD = SocketConnectionCMD.REQUEST_UPDATE_IOT_DEVICE_NAME, SystemStatus = new SystemStatus() { IoTDevices = new List<IoTDevice>() { new IoTDevice() { ID = id, Name = new_name } } } },
                    (respond) =>
                    {
                        // Both branches post their dialogs to the main looper, as this callback
                        // runs on the socket's thread.
                        if (respond.CMD == SocketConnectionCMD.INVALID)
                        {
                            new Handler(Looper.MainLooper).Post(() =>
                            {
                                dialog.Dismiss();
                                // This failure dialog has no callback, so the user stays on this
                                // screen and can try again.
                                MessageDialogHandler.ShowMessageWithOneButton(
                                 this.GetString(Resource.String.title_timeout),
                                 this.GetString(Resource.String.message_saving_fail),
                                 this.GetString(Resource.String.text_btn_ok),
                                 null,
                                 is_cancelable: true);
                            });
                        }
                        else
                        {
                            // Android will raise the exception described in:
                            // https://www.codeproject.com/Questions/994029/Android-Handling-Network-on-Main-Thread-Exception
                            // Even through I already handle this by setting up a new thread to execute the code.
                            // Perhaps the lamda will set back to the main thread automatically.
                            // So use Handler to process the UI handling, and to fix it.
                            new Handler(Looper.MainLooper).Post(() =>
                            {
                                dialog.Dismiss();
                                // On success, OK on the dialog goes back to MainActivity.
                                MessageDialogHandler.ShowMessageWithOneButton(
                                 this.GetString(Resource.String.title_process_success),
                                 this.GetString(Resource.String.message_saving_success),
                                 this.GetString(Resource.String.text_btn_ok),
                                 new Action(() =>
                                 {
                                     Intent a = new Intent(this, typeof(MainActivity));
                                     this.StartActivity(a);
                                 }),
                                 is_cancelable: true);
                            });

                            return;
                        }

                        return;
                    },
                    (e) =>
                    {
                        // Connection errors are logged and then reported with the same saving-fail
                        // dialog as an INVALID reply.
                        ExceptionHandler.HandleException(new ExceptionProperties() { ThrownException = e, ExceptionLocation = new ExceptionLocation() { Method = "SetIoTDeviceName", Class = "SettingIoTNameSetupActivity", NameSpace = "LorviTix" } });

                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            dialog.Dismiss();
                            MessageDialogHandler.ShowMessageWithOneButton(
                             this.GetString(Resource.String.title_timeout),
                             this.GetString(Resource.String.message_saving_fail),
                             this.GetString(Resource.String.text_btn_ok),
                             null,
                             is_cancelable: true);
                        });
                    });
            }
            else
            {
                // Not valide
                MessageDialogHandler.ShowMessageWithOneButton(
                     this.GetString(Resource.String.title_timeout),
                     this.GetString(Resource.String.message_process_fail_name),
                     this.GetString(Resource.String.text_btn_ok),
                     null,
                     is_cancelable: true);
            }
        }
    }
}
