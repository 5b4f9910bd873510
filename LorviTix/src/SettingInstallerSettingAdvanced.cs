/*
 * Shows an installer screen of advanced hardware settings. OnCreate loads each control from the
 * shared HardwareSettings.Instance, and SaveSetting writes the controls back when the next button
 * is pressed. OnCreate fills switches, text fields and three spinners, and wires CheckedChange
 * handlers that only show or hide dependent rows. SaveSetting reads the same views by id in a
 * fixed order and checks values as it goes; the first failed check shows a dialog and returns
 * false, but fields written before it stay changed on the singleton. Exceptions in either method
 * are logged through ExceptionHandler and reported in a dialog.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;

namespace LorviTix
{
    /// <summary>
    /// The screen is locked to portrait, and its title comes from a string resource rather than
    /// literal text.
    /// </summary>
    [Activity(
        Label = "@string/setting_system_setup_4",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingInstallerSettingAdvanced : ActivityWithTwoButtons
    {
        /// <summary>
        /// Layout must be set before any FindViewById call below, because every lookup searches the
        /// inflated setting_installer_setting_advanced view tree.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.setting_installer_setting_advanced);

            // Everything that reads settings or finds views sits in one try block, so a failure
            // anywhere stops the remaining controls from being filled and goes straight to the
            // error dialog.
            try
            {
                var toggle_and_edittext_limit_export_power = FindViewById<Switch>(Resource.Id.toggle_and_edittext_limit_export_power);
                var row_lep_value = FindViewById<LinearLayout>(Resource.Id.row_lep_value);
                var edittext_limit_export_power = FindViewById<EditText>(Resource.Id.edittext_limit_export_power);
                // IsLimitExportPower is nullable. When it has a value, that value decides the
                // switch directly; when it is null, the state is inferred from the stored limit
                // instead.
                if (SeldeNex.App.Setting.HardwareSettings.Instance.IsLimitExportPower != null)
                {
                    toggle_and_edittext_limit_export_power.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.IsLimitExportPower.Value;
                }
                else
                {
                    // With no explicit flag, a stored limit equal to MAX_EXPORT_POWER_LIMIT means
                    // the limit is off and any lower value means it is on. This matches
                    // SaveSetting, which stores the maximum only when the switch is off.
                    toggle_and_edittext_limit_export_power.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.LimitExportPowerValue < SeldeNex.App.Setting.ADVANCED_SETTING.MAX_EXPORT_POWER_LIMIT;
                }
                // The value row is shown only while the switch is on. The handler below keeps this
                // in step after the user toggles it.
                row_lep_value.Visibility = toggle_and_edittext_limit_export_power.Checked ? ViewStates.Visible : ViewStates.Gone;
                // SaveSetting stores MAX_EXPORT_POWER_LIMIT minus one when the user enters the
                // maximum, so in the null-flag case that stored value is shown as the maximum
                // again. For example, with a maximum of 10000, a stored 9999 displays as 10000,
                // while any other value displays unchanged.
                edittext_limit_export_power.Text = SeldeNex.App.Setting.HardwareSettings.Instance.IsLimitExportPower == null && SeldeNex.App.Setting.HardwareSettings.Instance.LimitExportPowerValue == SeldeNex.App.Setting.ADVANCED_SETTING.MAX_EXPORT_POWER_LIMIT - 1 ? SeldeNex.App.Setting.ADVANCED_SETTING.MAX_EXPORT_POWER_LIMIT.ToString() : SeldeNex.App.Setting.HardwareSettings.Instance.LimitExportPowerValue.ToString();
                // Only visibility changes here. Nothing is written to the settings until
                // SaveSetting runs.
                toggle_and_edittext_limit_export_power.CheckedChange += (s, e) =>
                {
                    row_lep_value.Visibility = e.IsChecked ? ViewStates.Visible : ViewStates.Gone;
                };

                var toggle_backup = FindViewById<Switch>(Resource.Id.toggle_backup);
                // A null BackupOn shows the backup switch as on by default.
                toggle_backup.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.BackupOn != null ? SeldeNex.App.Setting.HardwareSettings.Instance.BackupOn.GetValueOrDefault() : true;
                var toggle_shadow_scan = FindViewById<Switch>(Resource.Id.toggle_shadow_scan);
                // Reading Value on ShadowScan, and below on OffGridCharge, DredSubscribed and
                // EnableMobileNetwork, throws when the nullable has no value, which sends control
                // to the catch block and its error dialog.
                toggle_shadow_scan.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.ShadowScan.Value;
                var toggle_off_grid_charge = FindViewById<Switch>(Resource.Id.toggle_off_grid_charge);
                toggle_off_grid_charge.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.OffGridCharge.Value;
                var edittext_off_grid_charge_min_soc = FindViewById<EditText>(Resource.Id.edittext_off_grid_charge_min_soc);
                // A null minimum off-grid state of charge shows 5. The "0" format prints no
                // decimal places.
                edittext_off_grid_charge_min_soc.Text = (SeldeNex.App.Setting.HardwareSettings.Instance.MinimumSoCOffGrid != null ? SeldeNex.App.Setting.HardwareSettings.Instance.MinimumSoCOffGrid.GetValueOrDefault() : 5).ToString("0");
                var row_quick_start = FindViewById<LinearLayout>(Resource.Id.row_quick_start);
                var row_quick_start_holder = FindViewById<LinearLayout>(Resource.Id.row_quick_start_holder);
                // The quick start row and its holder are hidden together unless the compatibility
                // check passes. No quick start value is read or saved on this screen.
                row_quick_start.Visibility = ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.CheckSettingCompability(ObviVex.App.Framework.Commons.CompatibilityHandler.SettingCompatibleType.SETTING_QUICK_START) ? ViewStates.Visible : ViewStates.Gone;
                row_quick_start_holder.Visibility = ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.CheckSettingCompability(ObviVex.App.Framework.Commons.CompatibilityHandler.SettingCompatibleType.SETTING_QUICK_START) ? ViewStates.Visible : ViewStates.Gone;
                // retrofit mode
                var row_retrofit_mode = FindViewById<LinearLayout>(Resource.Id.row_retrofit_mode);
                var row_retrofit_mode_holder = FindViewById<LinearLayout>(Resource.Id.row_retrofit_mode_holder);
                var toggle_retrofit_mode = FindViewById<Switch>(Resource.Id.toggle_retrofit_mode);
                toggle_retrofit_mode.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.RetrofitMode.GetValueOrDefault();
                // Retrofit rows follow the same compatibility pattern. The switch is still filled
                // and later saved even when its rows are hidden.
                row_retrofit_mode.Visibility = ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.CheckSettingCompability(ObviVex.App.Framework.Commons.CompatibilityHandler.SettingCompatibleType.SETTING_RETROFIT_MODE) ? ViewStates.Visible : ViewStates.Gone;
                row_retrofit_mode_holder.Visibility = ObviVex.App.Framework.Commons.CompatibilityHandler.Instance.CheckSettingCompability(ObviVex.App.Framework.Commons.CompatibilityHandler.SettingCompatibleType.SETTING_RETROFIT_MODE) ? ViewStates.Visible : ViewStates.Gone;

                // The power factor is split into a sign, chosen in the spinner, and a magnitude,
                // typed in the text field. Spinner position 0 is the positive entry, as
                // SaveSetting expects.
                var spinner_power_factor = FindViewById<Spinner>(Resource.Id.spinner_power_factor);
                var powerFactorStateList = SeldeNex.App.Status.ListDataGenerator.Instance.GetPowerFactorState();
                var powerFactorStateAdapter = new ArrayAdapter(this, Resource.Layout.spinner_item_white, powerFactorStateList);
                powerFactorStateAdapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinner_power_factor.Adapter = powerFactorStateAdapter;
                // Any value above zero selects position 0; zero or below selects position 1.
                spinner_power_factor.SetSelection(SeldeNex.App.Setting.HardwareSettings.Instance.PowerFactor > 0 ? 0 : 1);
                var edittext_power_factor = FindViewById<EditText>(Resource.Id.edittext_power_factor);
                // Only the magnitude is shown, with two decimals. For example, -0.95 gives spinner
                // position 1 and text "0.95".
                edittext_power_factor.Text = Math.Abs((double)SeldeNex.App.Setting.HardwareSettings.Instance.PowerFactor).ToString("0.00");

                var spinner_battery_fan = FindViewById<Spinner>(Resource.Id.spinner_battery_fan);
                var batteryFanSettingList = SeldeNex.App.Status.ListDataGenerator.Instance.GetBatteryFanSettingList();
                var batteryFanSettingAdapter = new ArrayAdapter(this, Resource.Layout.spinner_item_white, batteryFanSettingList);
                batteryFanSettingAdapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinner_battery_fan.Adapter = batteryFanSettingAdapter;
                // The stored fan setting is a string matched against the display list. SaveSetting
                // stores the selected display string, so a saved value finds its position again
                // here.
                spinner_battery_fan.SetSelection(batteryFanSettingList.IndexOf(SeldeNex.App.Setting.HardwareSettings.Instance.BatteryFan.ToString()));

                var toggle_dred = FindViewById<Switch>(Resource.Id.toggle_dred);
                toggle_dred.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.DredSubscribed.Value;

                var mobile_network_spiner = FindViewById<Spinner>(Resource.Id.spinner_mobile_network);
                var mobileNetworkProviderList = SeldeNex.App.Status.ListDataGenerator.Instance.GetMobileNetworkProviderList();
                var mobileNetworkProviderAdapter = new ArrayAdapter(this, Resource.Layout.spinner_item_white, mobileNetworkProviderList);
                mobileNetworkProviderAdapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
                mobile_network_spiner.Adapter = mobileNetworkProviderAdapter;
                // The spinner shows the provider list, but the selection index is looked up in the
                // profile list. Both lists from ListDataGenerator must therefore have the same
                // order, since SaveSetting maps the chosen position back into the profile list.
                mobile_network_spiner.SetSelection(SeldeNex.App.Status.ListDataGenerator.Instance.GetMobileNetworkProviderProfileList().IndexOf(SeldeNex.App.Setting.HardwareSettings.Instance.MobileNetworkProviderProfile));
                var mobile_network_setup = FindViewById<Switch>(Resource.Id.toggle_mobile_network_setup);
                mobile_network_setup.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.EnableMobileNetwork.Value;
                var row_mobile_network_setup = FindViewById<LinearLayout>(Resource.Id.row_mobile_network_setup);
                row_mobile_network_setup.Visibility = SeldeNex.App.Setting.HardwareSettings.Instance.EnableMobileNetwork.Value ? ViewStates.Visible : ViewStates.Gone;
                // Toggling the mobile network switch either way hides or shows its row and resets
                // the provider choice to the first entry.
                mobile_network_setup.CheckedChange += (s, e) =>
                {
                    row_mobile_network_setup.Visibility = mobile_network_setup.Checked ? ViewStates.Visible : ViewStates.Gone;
                    mobile_network_spiner.SetSelection(0);
                };

                // The four relays use indexes 0 to 3 of RelayNames and RelayConnections. Each one
                // fills its name field and switch and shows its name row only while the switch is
                // on.
                var toggle_relay_one = FindViewById<Switch>(Resource.Id.toggle_relay_one);
                FindViewById<EditText>(Resource.Id.et_relay_one).Text = SeldeNex.App.Setting.HardwareSettings.Instance.RelayNames[0];
                toggle_relay_one.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.RelayConnections[0];
                var rl_relay_one = FindViewById<LinearLayout>(Resource.Id.line_row_relayOne);
                rl_relay_one.Visibility = toggle_relay_one.Checked ? ViewStates.Visible : ViewStates.Gone;
                toggle_relay_one.CheckedChange += (s, e) =>
                {
                    rl_relay_one.Visibility = toggle_relay_one.Checked ? ViewStates.Visible : ViewStates.Gone;
                };

                var toggle_relay_two = FindViewById<Switch>(Resource.Id.toggle_relay_two);
                FindViewById<EditText>(Resource.Id.et_relay_two).Text = SeldeNex.App.Setting.HardwareSettings.Instance.RelayNames[1];
                toggle_relay_two.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.RelayConnections[1];
                var rl_relay_two = FindViewById<LinearLayout>(Resource.Id.line_row_relayTwo);
                rl_relay_two.Visibility = toggle_relay_two.Checked ? ViewStates.Visible : ViewStates.Gone;
                toggle_relay_two.CheckedChange += (s, e) =>
                {
                    rl_relay_two.Visibility = toggle_relay_two.Checked ? ViewStates.Visible : ViewStates.Gone;
                };
                var toggle_relay_three = FindViewById<Switch>(Resource.Id.toggle_relay_three);
                FindViewById<EditText>(Resource.Id.et_relay_three).Text = SeldeNex.App.Setting.HardwareSettings.Instance.RelayNames[2];
                toggle_relay_three.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.RelayConnections[2];
                var rl_relay_three = FindViewById<LinearLayout>(Resource.Id.line_row_relayThree);
                rl_relay_three.Visibility = toggle_relay_three.Checked ? ViewStates.Visible : ViewStates.Gone;
                toggle_relay_three.CheckedChange += (s, e) =>
                {
                    rl_relay_three.Visibility = toggle_relay_three.Checked ? ViewStates.Visible : ViewStates.Gone;
                };
                var toggle_relay_four = FindViewById<Switch>(Resource.Id.toggle_relay_four);
                FindViewById<EditText>(Resource.Id.et_relay_four).Text = SeldeNex.App.Setting.HardwareSettings.Instance.RelayNames[3];
                toggle_relay_four.Checked = SeldeNex.App.Setting.HardwareSettings.Instance.RelayConnections[3];
                var rl_relay_four = FindViewById<LinearLayout>(Resource.Id.line_row_relayFour);
                rl_relay_four.Visibility = toggle_relay_four.Checked ? ViewStates.Visible : ViewStates.Gone;
                toggle_relay_four.CheckedChange += (s, e) =>
                {
                    rl_relay_four.Visibility = toggle_relay_four.Checked ? ViewStates.Visible : ViewStates.Gone;
                };

                // Initial focus goes to the main layout, so no text field starts out focused when
                // the screen opens.
                FindViewById<LinearLayout>(Resource.Id.main_layout).RequestFocus();
            }
            catch (Exception ex)
            {
                // The exception is logged with this method and class as its location. The dialog's
                // OK action then opens MainActivity instead of leaving a partly filled screen.
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties() { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation() { Method = nameof(OnCreate), Class = nameof(SettingInstallerSettingAdvanced), NameSpace = nameof(LorviTix) } });
                MessageDialogHandler.ShowMessageWithOneButton(
                    GetString(Resource.String.error_message_software_error),
                    GetString(Resource.String.error_message_please_fix_before_update_setting),
                    GetString(Resource.String.ok_uppercase),
                    () =>
                    {
                        Intent intent = new Intent(this, typeof(MainActivity));
                        StartActivity(intent);
                    },
                    true
                );
            }
        }

        /// <summary>
        /// Going back opens the battery settings page without calling SaveSetting, so edits made
        /// here are not written.
        /// </summary>
        protected override void OnPreButtonPressed()
        {
            base.OnPreButtonPressed();
            Intent intent = new Intent(this, typeof(SettingInstallerSettingBattery));
            StartActivity(intent);
        }

        /// <summary>
        /// The summary page opens only when every check in SaveSetting passes. On failure,
        /// SaveSetting has already shown a dialog and the user stays on this screen.
        /// </summary>
        protected override void OnNextButtonPressed()
        {
            base.OnNextButtonPressed();
            if (SaveSetting())
            {
                Intent intent = new Intent(this, typeof(SettingInstallerSettingSummary));
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Returns true only when all values were checked and written. Each check that fails shows
        /// its own dialog and returns false at once, and an exception shows a generic save-failed
        /// dialog.
        /// </summary>
        private bool SaveSetting()
        {
            var isSaveSettingSuccess = false;
            try
            {
                var edittext_limit_export_power = FindViewById<EditText>(Resource.Id.edittext_limit_export_power);
                var toggle_and_edittext_limit_export_power = FindViewById<Switch>(Resource.Id.toggle_and_edittext_limit_export_power);
                int limit;
                bool limitExportSettingSuccess = false;
                // The flag is written before the range check, so it keeps the switch state even if
                // the number below is rejected.
                SeldeNex.App.Setting.HardwareSettings.Instance.IsLimitExportPower = toggle_and_edittext_limit_export_power.Checked;
                if (toggle_and_edittext_limit_export_power.Checked)
                {
                    // The number must parse as an integer and lie within MIN_EXPORT_POWER_LIMIT
                    // and MAX_EXPORT_POWER_LIMIT inclusive. Text that does not parse fails the
                    // same way as an out-of-range value.
                    if (Int32.TryParse(edittext_limit_export_power.Text, out limit) && limit <= SeldeNex.App.Setting.ADVANCED_SETTING.MAX_EXPORT_POWER_LIMIT && limit >= SeldeNex.App.Setting.ADVANCED_SETTING.MIN_EXPORT_POWER_LIMIT)
                    {
                        // LimitExportPowerUserValue keeps exactly what was typed, while
                        // LimitExportPower never holds the maximum while the switch is on. The
                        // maximum is reserved to mean the limit is off.
                        SeldeNex.App.Setting.HardwareSettings.Instance.LimitExportPowerUserValue = limit;
                        if (limit == SeldeNex.App.Setting.ADVANCED_SETTING.MAX_EXPORT_POWER_LIMIT)
                        {
                            // Entering the maximum stores one less. For example, with a maximum of
                            // 10000, typing 10000 stores 9999, and OnCreate shows it as 10000
                            // again.
                            SeldeNex.App.Setting.HardwareSettings.Instance.LimitExportPower = SeldeNex.App.Setting.ADVANCED_SETTING.MAX_EXPORT_POWER_LIMIT - 1;
                        }
                        else
                        {
                            SeldeNex.App.Setting.HardwareSettings.Instance.LimitExportPower = limit;
                        }
                        limitExportSettingSuccess = true;
                    }
                }
                else
                {
                    // With the switch off, any typed number is ignored and the limit is set to the
                    // maximum, the value OnCreate reads as off when the flag is null.
                    limitExportSettingSuccess = true;
                    SeldeNex.App.Setting.HardwareSettings.Instance.LimitExportPower = SeldeNex.App.Setting.ADVANCED_SETTING.MAX_EXPORT_POWER_LIMIT;
                }
                // The dialog message is filled with the minimum and maximum, so it states the
                // allowed range.
                if (!limitExportSettingSuccess)
                {
                    MessageDialogHandler.ShowMessageWithOneButton(
                        GetString(Resource.String.error_message_software_error),
                        String.Format(GetString(Resource.String.error_export_power_limit_must_between), SeldeNex.App.Setting.ADVANCED_SETTING.MIN_EXPORT_POWER_LIMIT, SeldeNex.App.Setting.ADVANCED_SETTING.MAX_EXPORT_POWER_LIMIT),
                        GetString(Resource.String.ok_uppercase),
                        null,
                        true
                    );
                    return false;
                }

                var toggle_backup = FindViewById<Switch>(Resource.Id.toggle_backup);
                SeldeNex.App.Setting.HardwareSettings.Instance.BackupOn = toggle_backup.Checked;

                var toggle_shadow_scan = FindViewById<Switch>(Resource.Id.toggle_shadow_scan);
                SeldeNex.App.Setting.HardwareSettings.Instance.ShadowScan = toggle_shadow_scan.Checked;

                var toggle_off_grid_charge = FindViewById<Switch>(Resource.Id.toggle_off_grid_charge);
                SeldeNex.App.Setting.HardwareSettings.Instance.OffGridCharge = toggle_off_grid_charge.Checked;
                var edittext_off_grid_charge_min_soc = FindViewById<EditText>(Resource.Id.edittext_off_grid_charge_min_soc);
                var minimumSoCOffGrid = 5.0;
                // TryParse follows the current culture. When parsing fails it sets the value to 0,
                // so the 5.0 set above is never used. Values from 0 to 100 inclusive pass.
                if (!double.TryParse(edittext_off_grid_charge_min_soc.Text, out minimumSoCOffGrid) || minimumSoCOffGrid < 0 || minimumSoCOffGrid > 100)
                {
                    MessageDialogHandler.ShowMessageWithOneButton(
                        GetString(Resource.String.error_message_software_error),
                        String.Format(GetString(Resource.String.off_grid_charge_must_be_between), 0, 100),
                        GetString(Resource.String.ok_uppercase),
                        null,
                        true
                    );
                    return false;
                }
                // The cast drops the fraction, so 12.7 is stored as 12.
                SeldeNex.App.Setting.HardwareSettings.Instance.MinimumSoCOffGrid = (int)minimumSoCOffGrid;

                var toggle_retrofit_mode = FindViewById<Switch>(Resource.Id.toggle_retrofit_mode);
                SeldeNex.App.Setting.HardwareSettings.Instance.RetrofitMode = toggle_retrofit_mode.Checked;

                var spinner_power_factor = FindViewById<Spinner>(Resource.Id.spinner_power_factor);
                // For an ArrayAdapter the item id equals the position, so id 0 is the first
                // spinner entry, the positive sign.
                var isPowerFactorPositive = spinner_power_factor.SelectedItemId == 0;
                var edittext_power_factor = FindViewById<EditText>(Resource.Id.edittext_power_factor);
                // Double.Parse throws on text that is not a number, which leads to the generic
                // save-failed dialog in the catch block instead of the power factor range message.
                // The unsigned magnitude is stored before the range check runs.
                SeldeNex.App.Setting.HardwareSettings.Instance.PowerFactor = Double.Parse(edittext_power_factor.Text);
                // A positive factor may be 0.8 to 1.0, and a negative one 0.8 to 0.99. For
                // example, 0.995 passes as positive but fails as negative, and 0.75 fails either
                // way.
                if ((isPowerFactorPositive && SeldeNex.App.Setting.HardwareSettings.Instance.PowerFactor > 1)
                    || (!isPowerFactorPositive && SeldeNex.App.Setting.HardwareSettings.Instance.PowerFactor > 0.99)
                    || SeldeNex.App.Setting.HardwareSettings.Instance.PowerFactor < 0.8)
                {
                    MessageDialogHandler.ShowMessageWithOneButton(
                        GetString(Resource.String.error_message_software_error),
                        GetString(Resource.String.power_factor_must_be_between),
                        GetString(Resource.String.ok_uppercase),
                        null,
                        true
                    );
                    return false;
                }
                // The sign from the spinner is applied only after the range check. For example,
                // 0.95 with the negative entry is stored as -0.95.
                SeldeNex.App.Setting.HardwareSettings.Instance.PowerFactor = (isPowerFactorPositive ? 1 : -1) * SeldeNex.App.Setting.HardwareSettings.Instance.PowerFactor;

                var spinner_battery_fan = FindViewById<Spinner>(Resource.Id.spinner_battery_fan);
                // The selected display string is stored as is, so OnCreate can find it again with
                // IndexOf.
                SeldeNex.App.Setting.HardwareSettings.Instance.BatteryFan = (string)spinner_battery_fan.SelectedItem;

                var toggle_dred = FindViewById<Switch>(Resource.Id.toggle_dred);
                SeldeNex.App.Setting.HardwareSettings.Instance.DredSubscribed = toggle_dred.Checked;

                var mobile_network_setup_toggle = FindViewById<Switch>(Resource.Id.toggle_mobile_network_setup);
                // When mobile network is on, the chosen position is mapped into the profile list,
                // which relies on the profile and provider lists having the same order. When it is
                // off, the profile is cleared to an empty string.
                SeldeNex.App.Setting.HardwareSettings.Instance.EnableMobileNetwork = mobile_network_setup_toggle.Checked;
                if (mobile_network_setup_toggle.Checked)
                {
                    var mobile_network_spiner = FindViewById<Spinner>(Resource.Id.spinner_mobile_network);
                    var mobileNetworkProviderProfilkeList = SeldeNex.App.Status.ListDataGenerator.Instance.GetMobileNetworkProviderProfileList();
                    SeldeNex.App.Setting.HardwareSettings.Instance.MobileNetworkProviderProfile = mobileNetworkProviderProfilkeList[mobile_network_spiner.SelectedItemPosition];
                }
                else
                {
                    SeldeNex.App.Setting.HardwareSettings.Instance.MobileNetworkProviderProfile = String.Empty;
                }
                var toggle_relay_one = FindViewById<Switch>(Resource.Id.toggle_relay_one);
                var et_relay_one = FindViewById<EditText>(Resource.Id.et_relay_one);
                // A relay whose switch is on must have a name. Only an empty string is rejected,
                // so a name made only of spaces passes. A relay that is off saves its name even
                // when it is empty.
                if (toggle_relay_one.Checked && et_relay_one.Text.Equals(string.Empty))
                {
                    MessageDialogHandler.ShowMessageWithOneButton(
                        GetString(Resource.String.error_message_software_error),
                        GetString(Resource.String.empty_relay_text_error),
                        GetString(Resource.String.ok_uppercase),
                        null,
                        true
                    );
                    return false;
                }
                else
                {
                    SeldeNex.App.Setting.HardwareSettings.Instance.RelayNames[0] = et_relay_one.Text;
                    SeldeNex.App.Setting.HardwareSettings.Instance.RelayConnections[0] = toggle_relay_one.Checked;
                }
                // Relays are checked in order. If a later relay fails, earlier relays are already
                // saved to the settings.
                var toggle_relay_two = FindViewById<Switch>(Resource.Id.toggle_relay_two);
                var et_relay_two = FindViewById<EditText>(Resource.Id.et_relay_two);

                if (toggle_relay_two.Checked && et_relay_two.Text.Equals(string.Empty))
                {
                    MessageDialogHandler.ShowMessageWithOneButton(
                        GetString(Resource.String.error_message_software_error),
                        GetString(Resource.String.empty_relay_text_error),
                        GetString(Resource.String.ok_uppercase),
                        null,
                        true
                    );
                    return false;
                }
                else
                {
                    SeldeNex.App.Setting.HardwareSettings.Instance.RelayNames[1] = et_relay_two.Text;
                    SeldeNex.App.Setting.HardwareSettings.Instance.RelayConnections[1] = toggle_relay_two.Checked;
                }
                var toggle_relay_three = FindViewById<Switch>(Resource.Id.toggle_relay_three);
                var et_relay_three = FindViewById<EditText>(Resource.Id.et_relay_three);
                if (toggle_relay_three.Checked && et_relay_three.Text.Equals(string.Empty))
                {
                    MessageDialogHandler.ShowMessageWithOneButton(
                        GetString(Resource.String.error_message_software_error),
                        GetString(Resource.String.empty_relay_text_error),
                        GetString(Resource.String.ok_uppercase),
                        null,
                        true
                    );
                    return false;
                }
                else
                {
                    SeldeNex.App.Setting.HardwareSettings.Instance.RelayNames[2] = et_relay_three.Text;
                    SeldeNex.App.Setting.HardwareSettings.Instance.RelayConnections[2] = toggle_relay_three.Checked;
                }
                var toggle_relay_four = FindViewById<Switch>(Resource.Id.toggle_relay_four);
                var et_relay_four = FindViewById<EditText>(Resource.Id.et_relay_four);
                if (toggle_relay_four.Checked && et_relay_four.Text.Equals(string.Empty))
                {
                    MessageDialogHandler.ShowMessageWithOneButton(
                        GetString(Resource.String.error_message_software_error),
                        GetString(Resource.String.empty_relay_text_error),
                        GetString(Resource.String.ok_uppercase),
                        null,
                        true
                    );
                    return false;
                }
                else
                {
                    SeldeNex.App.Setting.HardwareSettings.Instance.RelayNames[3] = et_relay_four.Text;
                    SeldeNex.App.Setting.HardwareSettings.Instance.RelayConnections[3] = toggle_relay_four.Checked;
                }
                // Success is set only after the fourth relay is saved, so any early return or
                // exception leaves the result false.
                isSaveSettingSuccess = true;
            }
            catch (Exception ex)
            {

                // Failures here get a generic save-failed message rather than a message about a
                // particular field. The dialog has no action, so the user stays on this screen.
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties() { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation() { Method = nameof(SaveSetting), Class = nameof(SettingInstallerSettingAdvanced), NameSpace = nameof(LorviTix) } });
                MessageDialogHandler.ShowMessageWithOneButton(
                    GetString(Resource.String.error_message_software_error),
                    GetString(Resource.String.error_messgae_save_setting_failed_fix_software_bug_then_try_again),
                    GetString(Resource.String.ok_uppercase),
                    null,
                    true
                );
            }
            return isSaveSettingSuccess;
        }
    }
}
