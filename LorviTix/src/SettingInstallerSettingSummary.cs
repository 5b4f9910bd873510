/*
 * Android screen that lists the installer settings held in the shared HardwareSettings instance as
 * read-only label/value rows, then applies them to the device when the user moves forward.
 * OnCreate reads the settings and builds each row in code through AddSummaryTitle and
 * AddSummaryItem. Pressing next clears the firmware-update flag and picks one of two apply paths
 * from ConfigData. Both paths stamp and sync the settings, show a progress dialog, do the network
 * work off the UI thread and post results back to the main looper; on success they offer a return
 * to MainActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObviVex.App.Framework;
using ObviVex.App.Framework.Commons;
using SeldeNex;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.AppData;
using SeldeNex.App.Exceptions;
using SeldeNex.App.Setting;
using SeldeNex.App.Status;
using SeldeNex.SocketConnections;

namespace LorviTix
{
    /// <summary>
    /// Portrait-only activity that takes its two-button bar from ActivityWithTwoButtons; the
    /// previous button goes back to the advanced settings page and the next button applies the
    /// settings.
    /// </summary>
    [Activity(Label = "@string/setting_system_setup_6", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingInstallerSettingSummary : ActivityWithTwoButtons
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The right-hand button label is swapped for the "forward" string, and this call is
            // placed before base.OnCreate and SetContentView run.
            OverrideTextOnRight(GetString(Resource.String.forward));
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.setting_installer_setting_summary);

            // Any exception while building rows, such as reading .Value on an unset nullable
            // setting or an out-of-range list index, is caught below; rows added before the
            // failure stay on screen behind the error dialog.
            try
            {
                // Every title and item is appended to this container in call order, so the order
                // of the calls below is the order shown on screen.
                LinearLayout navLinearLayout = FindViewById<LinearLayout>(Resource.Id.scrollSummaryLinearLayout);

                AddSummaryTitle(navLinearLayout, GetString(Resource.String.installer_setting_installer_safety_title));
                AddSummaryItem(navLinearLayout, GetString(Resource.String.setting_system_setup_5), HardwareSettings.Instance.SafetyCountry.ToString());
                AddSummaryTitle(navLinearLayout, GetString(Resource.String.installer_setting_battery_details_title));
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_battery_manufacturer), HardwareSettings.Instance.BatteryManufacturer.ToString());
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_battery_model), HardwareSettings.Instance.BatteryModel.ToString());
                // Units are plain text suffixes after ToString, so a capacity of 100 shows as "100
                // Ah".
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_battery_capacity), HardwareSettings.Instance.BatteryCapacity.ToString() + " Ah");
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_battery_max_charge_voltage), HardwareSettings.Instance.ChargeMaxVoltage.ToString() + " V");
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_battery_max_charge_current), HardwareSettings.Instance.ChargeMaxCurrent.ToString() + " A");
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_battery_min_discharge_voltage), HardwareSettings.Instance.DischargeMinVoltage.ToString() + " V");
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_battery_max_discharge_current), HardwareSettings.Instance.DischargeMaxCurrent.ToString() + " A");
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_battery_max_discharge_depth), HardwareSettings.Instance.DischargeDepth.ToString() + " %");

                // GetValueOrDefault treats an unset flag as false, so the three float rows are
                // left out rather than throwing; most flags below use .Value instead and throw
                // into the catch block when unset.
                if (HardwareSettings.Instance.FloatSettingsEnable.GetValueOrDefault())
                {
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_battery_float_voltage), HardwareSettings.Instance.FloatVoltage.ToString() + " V");
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_battery_float_current), HardwareSettings.Instance.FloatCurrent.ToString() + " A");
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_battery_float_time), HardwareSettings.Instance.FloatTime.ToString() + " M");
                }

                AddSummaryTitle(navLinearLayout, GetString(Resource.String.installer_setting_inverter_title));

                // The flag is read once and reused both for the Y/N row and to decide whether the
                // export limit value row is added.
                bool islimiter = HardwareSettings.Instance.IsLimitExportPower.Value;
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_limiter),
                    islimiter == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));

                if (islimiter)
                {
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_inverter_softness), 
                        HardwareSettings.Instance.LimitExportPowerValue.ToString());
                }

                AddSummaryItem(navLinearLayout, GetString(Resource.String.setting_INV_BackupOn_name),
                    HardwareSettings.Instance.BackupOn.Value == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));

                AddSummaryItem(navLinearLayout, GetString(Resource.String.setting_INV_ShadowScan_name),
                    HardwareSettings.Instance.ShadowScan.Value == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));

                AddSummaryItem(navLinearLayout, GetString(Resource.String.setting_INV_OffGridCharge_name),
                    HardwareSettings.Instance.OffGridCharge.Value == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));

                // Rows for newer features are added only when the compatibility check for that
                // setting type passes, so the row count depends on the connected hardware.
                if (CompatibilityHandler.Instance.CheckSettingCompability(CompatibilityHandler.SettingCompatibleType.OffGridControl))
                {
                    // The "0" format prints no decimals and rounds, so a stored 20.6 shows as
                    // "21".
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.setting_installer_minimum_soc_off_grid),
                    HardwareSettings.Instance.MinimumSoCOffGrid.Value.ToString("0"));
                }

                if (CompatibilityHandler.Instance.CheckSettingCompability(CompatibilityHandler.SettingCompatibleType.Retrofit))
                {
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_setting_retrofit),
                    HardwareSettings.Instance.RetrofitMode.Value == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));
                }

                // PowerFactor is shown with two decimals, e.g. 0.95 shows as "0.95" and 1 as
                // "1.00".
                AddSummaryItem(navLinearLayout, GetString(Resource.String.setting_INV_PowerFactor_name), 
                    HardwareSettings.Instance.PowerFactor.Value.ToString("0.00"));
                
                // BatteryFan is passed without conversion, so it is already the display string.
                AddSummaryItem(navLinearLayout, GetString(Resource.String.setting_INV_BatteryFan_name), HardwareSettings.Instance.BatteryFan);

                AddSummaryItem(navLinearLayout, GetString(Resource.String.setting_INV_DRED_name),
                    HardwareSettings.Instance.DredSubscribed.Value == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));

                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_telstra_network_connectivity_title), 
                    HardwareSettings.Instance.EnableMobileNetwork.Value == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));
                // The provider row appears only when mobile networking is on, and the same .Value
                // read above must succeed first.
                if (HardwareSettings.Instance.EnableMobileNetwork.Value)
                {
                    // The provider name is found by position: the stored profile is looked up in
                    // the profile list and that index picks the entry in the provider name list,
                    // so the two lists must stay in the same order and length. If the profile is
                    // missing, IndexOf gives -1 and the lookup throws into the catch block.
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_telstra_network_provider_title),
                        ListDataGenerator.Instance.GetMobileNetworkProviderList()[ListDataGenerator.Instance.GetMobileNetworkProviderProfileList().IndexOf(HardwareSettings.Instance.MobileNetworkProviderProfile)]);
                }

                // Relays 0 to 3 each get a Y/N row, plus a name row only when connected;
                // RelayConnections and RelayNames must both hold at least four entries.
                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_gateway_settings_relay_0), 
                    HardwareSettings.Instance.RelayConnections[0] == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));
                if (HardwareSettings.Instance.RelayConnections[0])
                {
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_gateway_relay_name), 
                        HardwareSettings.Instance.RelayNames[0]);
                }

                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_gateway_settings_relay_1), 
                    HardwareSettings.Instance.RelayConnections[1] == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));
                if (HardwareSettings.Instance.RelayConnections[1])
                {
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_gateway_relay_name),
                        HardwareSettings.Instance.RelayNames[1]);
                }

                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_gateway_settings_relay_2),
                    HardwareSettings.Instance.RelayConnections[2] == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));
                if (HardwareSettings.Instance.RelayConnections[2])
                {
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_gateway_relay_name),
                        HardwareSettings.Instance.RelayNames[2]);
                }

                AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_gateway_settings_relay_3),
                    HardwareSettings.Instance.RelayConnections[3] == true ? (GetString(Resource.String.Y)) : (GetString(Resource.String.N)));
                if (HardwareSettings.Instance.RelayConnections[3])
                {
                    AddSummaryItem(navLinearLayout, GetString(Resource.String.installer_gateway_relay_name),
                        HardwareSettings.Instance.RelayNames[3]);
                }
            }
            catch (Exception e)
            {
                // The location is given as literal strings, so a rename of the method, class or
                // namespace has to be made here by hand to keep the logged location right.
                ExceptionProperties exceptionProperties = new ExceptionProperties();
                exceptionProperties.ThrownException = e;
                exceptionProperties.ExceptionLocation = new ExceptionLocation { Method = "OnCreate", Class = "SettingInstallerSettingSummary", NameSpace = "LorviTix" };
                ExceptionHandler.HandleException(exceptionProperties);

                // The error dialog's OK action opens MainActivity, so a failed summary leads the
                // user away from this page.
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_error),
                    GetString(Resource.String.message_text_ops_error_suggestion),
                    GetString(Resource.String.OK), () =>
                    {
                        Intent intent = new Intent(this, typeof(MainActivity));
                        StartActivity(intent);
                    }, true);
            }
        }

        #region Button events

        /// <summary>
        /// A new instance of the advanced settings page is started; this activity is not finished
        /// here.
        /// </summary>
        protected override void OnPreButtonPressed()
        {
            base.OnPreButtonPressed();
            Intent intent = new Intent(this, typeof(SettingInstallerSettingAdvanced));
            StartActivity(intent);
        }

        protected override void OnNextButtonPressed()
        {
            base.OnNextButtonPressed();

            // The firmware-update flag is cleared before either apply path runs, so the Sync and
            // send steps that follow see it as false.
            HardwareSettings.Instance.UpdateFirmware = false;

            // The ConfigData flag chooses the route: the web API when true, the direct socket
            // connection otherwise.
            if (ConfigData.Instance.ApplyInstallerSettingToAPI)
            {
                ApplyInstallerSettingToWebAPI();
            }
            else
            {
                ApplyInstallerSettingToDirectConnect();
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Adds a section heading: an 18dip bold text in dark grey with side margins, then a
        /// one-pixel dark grey divider below it.
        /// </summary>
        private void AddSummaryTitle(LinearLayout layout, string title)
        {
            TextView textView = new TextView(this);
            textView.Gravity = GravityFlags.CenterVertical;
            textView.Text = title;
            textView.SetTextAppearance(this, Resource.Style.pageTitleBold);
            textView.SetTextSize(Android.Util.ComplexUnitType.Dip, 18);
            LinearLayout.LayoutParams paramss = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            paramss.SetMargins(10, 5, 10, 0);
            textView.LayoutParameters = paramss;
            textView.SetTextColor(Color.Argb(255, 66, 66, 66));
            layout.AddView(textView);

            TextView textView1 = new TextView(this);

            // The divider is an empty TextView whose height is capped at one pixel by
            // SetMaxHeight, so the match-parent height still draws only a thin line.
            paramss = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            paramss.SetMargins(10, 0, 10, 0);
            textView1.SetMaxHeight(1);
            textView1.LayoutParameters = paramss;
            textView1.SetBackgroundColor(Color.DarkGray);
            layout.AddView(textView1);
        }

        /// <summary>
        /// Adds one setting row: a horizontal layout holding the "name:" label on the left and the
        /// value on the right in red, followed by the same one-pixel divider used under titles.
        /// </summary>
        private void AddSummaryItem(LinearLayout layout, string name, string val)
        {
            // A new LinearLayout is horizontal by default, which is what puts the label and value
            // side by side.
            LinearLayout linearLayout = new LinearLayout(this);
            LinearLayout.LayoutParams paramss = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            paramss.SetMargins(10, 2, 10, 2);
            linearLayout.LayoutParameters = paramss;

            TextView textView = new TextView(this);
            textView.Gravity = GravityFlags.Left;
            textView.Text = name + ":";
            textView.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
            // The label only takes the width its text needs, leaving the rest of the row for the
            // value.
            paramss = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            paramss.SetMargins(5, 0, 0, 0);
            textView.LayoutParameters = paramss;
            textView.SetTextColor(Color.Argb(255, 66, 66, 66));
            linearLayout.AddView(textView);

            TextView textView1 = new TextView(this);
            textView1.Gravity = GravityFlags.Right;
            textView1.Text = val;
            textView1.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
            // Matching the parent width after the label fills the remaining space, and the right
            // gravity set above pushes the value text to the row's right edge.
            paramss = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            paramss.SetMargins(0, 0, 5, 0);
            textView1.LayoutParameters = paramss;
            textView1.SetTextColor(Color.Argb(255, 213, 0, 0));
            linearLayout.AddView(textView1);
            layout.AddView(linearLayout);

            TextView textView2 = new TextView(this);

            paramss = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            paramss.SetMargins(10, 0, 10, 0);
            textView2.SetMaxHeight(1);
            textView2.LayoutParameters = paramss;
            textView2.SetBackgroundColor(Color.DarkGray);
            layout.AddView(textView2);
        }

        /// <summary>
        /// Sends the whole settings object to the device over a socket. The progress dialog stays
        /// up until one of the two callbacks dismisses it; both callbacks post their UI work to the
        /// main looper, as they may run off the UI thread.
        /// </summary>
        private void ApplyInstallerSettingToDirectConnect()
        {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.progressMessage_InstallerSetting_Loading_Title),
                                                GetString(Resource.String.progressMessage_InstallerSetting_Loading), false);

            // The timestamp is set before Sync so that the synced settings and the message built
            // below both carry the new update time.
            HardwareSettings.Instance.DateTimeUpdated = DateTime.UtcNow;
            HardwareSettings.Instance.Sync();

            // HardwareSettings.Instance is cast to InstallerSettings and sent as is, so every
            // field set on the shared instance, including the cleared UpdateFirmware flag, goes
            // with the command.
            SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort, new SocketConnectionMessage
            {
                CMD = SocketConnectionCMD.ApplyInstallerSettingCommand,
                InstallerSetting = (InstallerSettings)HardwareSettings.Instance
            },
            response =>
            {
                // Only an acknowledgement of the apply command closes the dialog and shows the
                // success message whose OK opens MainActivity.
                if (response.CMD == SocketConnectionCMD.ApplyInstallerSettingCommandAck)
                {
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        dialog.Dismiss();

                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.progressMessage_InstallerSetting_Success_Title),
                                                    GetString(Resource.String.progressMessage_InstallerSetting_Success), GetString(Resource.String.OK), () =>
                                                    {
                                                        Intent intent = new Intent(this, typeof(MainActivity));
                                                        StartActivity(intent);
                                                    }, true);
                    });
                }
            },
            ex =>
            {
                // On a connection error the dialog is closed and a failure message is shown with
                // no follow-up action, so the user stays on this page and can try again.
                new Handler(Looper.MainLooper).Post(() =>
                {
                    dialog.Dismiss();
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.progressMessage_InstallerSetting_Success_Title),
                                                    GetString(Resource.String.progressMessage_InstallerSetting_Fail), GetString(Resource.String.OK), null, true);
                });
            }, -1);
        }

        /// <summary>
        /// Applies the settings through the web API. The request runs inside Task.Run to keep the
        /// network call off the UI thread, and UI updates go back through a main-looper Handler.
        /// </summary>
        private async void ApplyInstallerSettingToWebAPI()
        {
            AlertDialog dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.progressMessage_InstallerSetting_Loading_Title),
                                                GetString(Resource.String.progressMessage_InstallerSetting_Loading), false);

            // As in the socket path, the update time is stamped and the settings synced before the
            // request is made.
            HardwareSettings.Instance.DateTimeUpdated = DateTime.UtcNow;
            HardwareSettings.Instance.Sync();

            await System.Threading.Tasks.Task.Run(async () =>
            {
                // Only the command is passed; the request reads the settings itself, so the Sync
                // above has to finish first.
                NetworkConnect.WebAPIReceivedData networkData =
                    await NetworkConnect.ConnectToMultiSiteServerWithDataValidation(ServerCommand.ApplyInstallerSettingCommand);
                
                // On success the dialog is replaced by the success message, whose OK opens
                // MainActivity.
                if (networkData.IsNetworkiingSuccess)
                {
                    Handler handler = new Handler(Looper.MainLooper);
                    handler.Post(() =>
                    {
                        dialog.Dismiss();
                        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.progressMessage_InstallerSetting_Success_Title),
                                                        GetString(Resource.String.progressMessage_InstallerSetting_Success), GetString(Resource.String.OK), () =>
                                                        {
                                                            Intent intent = new Intent(this, typeof(MainActivity));
                                                            StartActivity(intent);
                                                        }, true);
                    });
                }
                else
                {
                    // On failure the progress dialog is only closed; no message is shown and the
                    // user stays on the summary page.
                    Handler handler = new Handler(Looper.MainLooper);
                    handler.Post(() =>
                    {
                        dialog.Dismiss();
                    });
                }
            });
        }
        #endregion
    }
}
