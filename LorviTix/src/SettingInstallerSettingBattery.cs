/*
 * Lets an installer pick a battery manufacturer and model and edit the capacity, charge, discharge
 * and float limits held in HardwareSettings.Instance. OnCreate syncs those settings, fills two
 * spinners and wires handlers on the spinners and on two text fields. Each handler calls
 * RefreshUIElement to decide which fields are editable or visible. It then calls RefreshUIValues,
 * RefreshBatteryCapacity or RefreshBatteryConfigureWithCapacity_Cellular to fill the fields from
 * stored values, BatteryProfiles defaults or formulas scaled by capacity. The shared flag
 * m_bShouldSetFloatSetting is computed during these refreshes and read by SaveSetting. Next saves
 * and checks the fields before opening the advanced screen; Back opens the country screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Android.Text;
using Android.Graphics;
using SeldeNex;
using SeldeNex.Defaults;
using SeldeNex.App.Status;
using SeldeNex.App.Exceptions;
using SeldeNex.App.Setting;

namespace LorviTix
{
    /// <summary>
    /// Portrait-only installer step whose previous and next buttons are handled through the
    /// OnPreButtonPressed and OnNextButtonPressed overrides of ActivityWithTwoButtons.
    /// </summary>
    [Activity(Label = "@string/setting_system_setup_3", ScreenOrientation=ScreenOrientation.Portrait)]
    public class SettingInstallerSettingBattery : ActivityWithTwoButtons
    {
        /// <summary>
        /// Array adapter whose Count is the element count captured when it was built, not the
        /// list's live count. Items added to or removed from the list afterwards are not reported,
        /// so each spinner here gets a new adapter only once its list is complete.
        /// </summary>
        private class ArrayAdapterWithHint : ArrayAdapter
        {
            /// <summary>
            /// Element count of the list at construction time; Count returns this value for the
            /// adapter's whole life.
            /// </summary>
            private int m_iRawCount;

            public ArrayAdapterWithHint(Context context, int listViewResourceID, IList data)
                : base(context, listViewResourceID, data)
            {
                // Taken once from the list passed in; later changes to that list do not update it.
                m_iRawCount = data.Count;
            }

            /// <summary>
            /// Overrides the base count so the spinner sees exactly the number of items the list
            /// held when the adapter was created.
            /// </summary>
            public override int Count
            {
                get
                {
                    return m_iRawCount;
                }
            }
        }

        /// <summary>
        /// Position last handled by the manufacturer spinner handler. The handler compares each
        /// ItemSelected position with it and does nothing when they match, so re-selecting the
        /// current entry or the programmatic selection made in OnCreate does not rebuild the model
        /// list.
        /// </summary>
        private int m_iCurrentManufacturerTypeIndex;
        /// <summary>
        /// Position last handled by the model spinner handler. It is reset to 0 when the
        /// manufacturer changes, so the forced selection of the first model does not run the model
        /// handler's refresh a second time.
        /// </summary>
        private int m_iCurrentModelTypeIndex;
        /// <summary>
        /// Whether the float section is shown and whether SaveSetting enables float settings. It is
        /// true when a BMS is detected and float settings are already enabled, or when no BMS is
        /// detected and the manufacturer is not Alpha. RefreshUIElement and RefreshUIValues (when
        /// not loading defaults) both set it.
        /// </summary>
        private bool m_bShouldSetFloatSetting;

        /// <summary>
        /// Builds the screen in a fixed order: sync settings, fill the manufacturer spinner, fill
        /// the model spinner, fill the fields once, then attach the text handlers. Any exception in
        /// these steps is logged and ends in an error dialog that leads back to MainActivity.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the layout resource
            SetContentView(Resource.Layout.setting_installer_setting_battery);

            // Everything after SetContentView is guarded, so a failure while reading settings or
            // finding views shows the generic error dialog instead of leaving a half-filled
            // screen.
            try
            {
                // Sync all hardware settings
                HardwareSettings.Instance.Sync();

                // Update battery manufacture list
                var manufacture_list = ListDataGenerator.Instance.GetBatteryManufacturerList();
                var real_manufacture = HardwareSettings.Instance.BatteryManufacturer.ToString();
                if (manufacture_list.Contains(real_manufacture) == false)
                {
                    manufacture_list.Add(real_manufacture);
                }
                var spinner_1 = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_manufacturer);
                // The adapter is created after the possible Add above, so its frozen Count
                // includes the stored manufacturer.
                var adapter_1 = new ArrayAdapterWithHint(this, Resource.Layout.basiclistitem, manufacture_list);
                adapter_1.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinner_1.Adapter = adapter_1;
                // Never -1 here, because the stored manufacturer's name was guaranteed to be in
                // the list just above.
                m_iCurrentManufacturerTypeIndex = manufacture_list.IndexOf(HardwareSettings.Instance.BatteryManufacturer.ToString());
                spinner_1.SetSelection(m_iCurrentManufacturerTypeIndex);
                // On a real manufacturer change, this handler swaps in the model list of the new
                // manufacturer, selects its first model and refreshes both the field states and
                // the values.
                spinner_1.ItemSelected += (object s, AdapterView.ItemSelectedEventArgs e) =>
                {
                    // Ignores events for the position already recorded, such as the one the
                    // spinner raises for the selection set during OnCreate.
                    if (m_iCurrentManufacturerTypeIndex != e.Position)
                    {
                        m_iCurrentManufacturerTypeIndex = e.Position;

                        var manu_spinner_t2 = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_manufacturer);
                        var model_spinner_t2 = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_model);
                        // SelectedItem already holds the newly chosen manufacturer when this event
                        // runs, so the model list matches the new choice.
                        var model_adapter_t2 = new ArrayAdapterWithHint(this, Resource.Layout.basiclistitem, ListDataGenerator.Instance.GetBatteryModelList((string)manu_spinner_t2.SelectedItem) );
                        model_adapter_t2.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        model_spinner_t2.Adapter = model_adapter_t2;
                        // Selecting position 0 and recording 0 together makes the model handler's
                        // guard treat the resulting event as already handled.
                        model_spinner_t2.SetSelection(0);
                        m_iCurrentModelTypeIndex = 0;
                        // RefreshUIElement runs first so the enabled states and
                        // m_bShouldSetFloatSetting match the new manufacturer before the values
                        // are filled.
                        RefreshUIElement();
                        // set_default is the inverse of BMS detection. Without a BMS the new
                        // manufacturer's profile defaults are loaded; with a BMS the stored values
                        // stay, adjusted only by the per-manufacturer rules inside
                        // RefreshUIValues.
                        RefreshUIValues(!HardwareSettings.Instance.BMSDetected.Value);
                    }
                };

                // Models are listed for the stored manufacturer, which is also the one just
                // selected in the manufacturer spinner.
                var model_list = ListDataGenerator.Instance.GetBatteryModelList(HardwareSettings.Instance.BatteryManufacturer.ToString());
                // Select which item?
                var spinner_2 = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_model);
                var adapter_2 = new ArrayAdapterWithHint(this, Resource.Layout.basiclistitem, model_list);
                adapter_2.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinner_2.Adapter = adapter_2;
                // When the stored model is not in this manufacturer's list, the last entry is
                // used. For example, with four models and no match, position 3 is selected.
                m_iCurrentModelTypeIndex = model_list.IndexOf(HardwareSettings.Instance.BatteryModel.ToString());
                m_iCurrentModelTypeIndex = m_iCurrentModelTypeIndex != -1 ? m_iCurrentModelTypeIndex : adapter_2.Count-1;
                spinner_2.SetSelection(m_iCurrentModelTypeIndex);
                // On a real model change, this handler refreshes states and values. With a BMS it
                // keeps the stored values and lets RefreshBatteryCapacity replace the capacity;
                // without one it loads the new model's profile defaults.
                spinner_2.ItemSelected += (object s, AdapterView.ItemSelectedEventArgs e) =>
                {
                    if (m_iCurrentModelTypeIndex != e.Position)
                    {
                        m_iCurrentModelTypeIndex = e.Position;
                        // BMS path: RefreshUIValues keeps the stored numbers, then
                        // RefreshBatteryCapacity writes the model's default capacity unless the
                        // model equals the stored one.
                        if (HardwareSettings.Instance.BMSDetected.Value)
                        {
                            RefreshUIElement();
                            RefreshUIValues();
                            RefreshBatteryCapacity();
                        }
                        else
                        {
                            // No BMS: every field is replaced by the selected model's profile
                            // defaults.
                            RefreshUIElement();
                            RefreshUIValues(true);
                        }
                    }
                };

                // The first fill uses the stored values with no flags. For RelionLi, Alpha and the
                // two LG M48 models, it also derives the multiplier field from the stored
                // capacity.
                RefreshUIValues();
                RefreshUIElement();

                var capacity_edit_text_3 = FindViewById<EditText>(Resource.Id.setting_battery_capacity_text);
                capacity_edit_text_3.TextChanged += (object s, Android.Text.TextChangedEventArgs e) =>
                {
                    // With a BMS, the capacity is recomputed from the model. Without one,
                    // RefreshUIValues with is_set multiplies the profile values by the entered
                    // count.
                    if (HardwareSettings.Instance.BMSDetected.Value == true)
                    {
                        RefreshBatteryCapacity();
                    }
                    else
                    {
                        RefreshUIValues(is_set : true);
                    }
                };
                // This handler watches the capacity field and, for CellularPower only,
                // recalculates the current, voltage and float fields from the capacity. It also
                // fires for text written by RefreshUIValues and RefreshBatteryCapacity.
                var battery_capacity_3 = FindViewById<EditText>(Resource.Id.setting_battery_capacity);
                battery_capacity_3.AfterTextChanged += (object s, Android.Text.AfterTextChangedEventArgs e) =>
                {
                    var manu_spinner_4 = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_manufacturer);
                    string manu_4 = (string)manu_spinner_4.SelectedItem;
                    var model_spinner_4 = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_model);
                    string model_4 = (string)model_spinner_4.SelectedItem;

                    if (manu_4.Equals(BatteryManufacturer.CellularPower.ToString()))
                    {
                        int capacity_4 = 0;
                        // Text that is not an integer leaves capacity_4 at 0, which makes every
                        // capacity-scaled current 0.
                        Int32.TryParse(battery_capacity_3.Text, out capacity_4);

                        // Any model other than HxA is treated as HxB for the profile lookup.
                        BatteryModel model_type_4 = model_4.Equals(BatteryModel.HxA.ToString()) ? BatteryModel.HxA : BatteryModel.HxB;

                        // That method writes every field except capacity, so this handler does not
                        // trigger itself again.
                        RefreshBatteryConfigureWithCapacity_Cellular(capacity_4, BatteryManufacturer.CellularPower, model_type_4);
                    }

                };

            // Set the focus on the header, this will hide the keyboard on default
            var layout_1 = FindViewById<LinearLayout>(Resource.Id.linearLayout_overall);
            // Focus goes to the outer layout rather than to the first EditText, so no text field
            // starts focused.
            layout_1.RequestFocus();
        }
            catch (Exception e)
            {
                // The failure is recorded with this method and class as its location before the
                // user is told.
                ExceptionProperties properties = new ExceptionProperties() { ThrownException = e,
                                                                             ExceptionLocation = new ExceptionLocation() {
                                                                                 Method = "OnCreate", Class = nameof(SettingInstallerSettingBattery), NameSpace = "LorviTix" }
                                                                            };
                ExceptionHandler.HandleException(properties);

                // The dialog offers a single confirm button that opens MainActivity, leaving this
                // setup step.
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_error),
                                                              GetString(Resource.String.message_exception_unknown),
                                                              GetString(Resource.String.message_btn_confirm),
                                                              new Action(() =>
                                                              {
                                                                  Intent intent = new Intent(this, typeof(MainActivity));
                                                                  StartActivity(intent);
                                                              }), true);
            }
        }

        /// <summary>
        /// Back navigation starts the country step without saving anything from this screen.
        /// </summary>
        protected override void OnPreButtonPressed()
        {
            base.OnPreButtonPressed();
            Intent intent = new Intent(this, typeof(SettingInstallerSettingCountry));
            StartActivity(intent);
        }

        /// <summary>
        /// The advanced step opens only after SaveSetting has stored and accepted every value.
        /// </summary>
        protected override void OnNextButtonPressed()
        {
            base.OnNextButtonPressed();
            // Start activity
            if (SaveSetting() == true)
            {
                Intent intent = new Intent(this, typeof(SettingInstallerSettingAdvanced));
                StartActivity(intent);
            }
            else
            {
                // On rejection, the fields are reloaded from HardwareSettings, which already holds
                // whatever SaveSetting wrote before the failing check. Each error dialog's confirm
                // action later writes a clamped value there.
                RefreshUIValues();
            }
        }

        /* Local refresh functions */
        private void RefreshUIElement()
        {
            // Sets which fields are editable and which rows are visible from the selected
            // manufacturer and model names, and recomputes m_bShouldSetFloatSetting. Values are
            // left untouched; RefreshUIValues fills them.
            try
            {
                var manufacturer_spinner = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_manufacturer);
                var model_spinner = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_model);

                var capacity_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_capacity);
                var setting_battery_voltage_linear = FindViewById<LinearLayout>(Resource.Id.setting_battery_voltage_linear);
                var setting_battery_capacity_linear = FindViewById<LinearLayout>(Resource.Id.setting_battery_capacity_linear);
                var setting_battery_capacity_text = FindViewById<EditText>(Resource.Id.setting_battery_capacity_text);
                var setting_battery_chargemaxvoltage = FindViewById<EditText>(Resource.Id.setting_battery_chargemaxvoltage);
                var setting_battery_chargemaxcurrent = FindViewById<EditText>(Resource.Id.setting_battery_chargemaxcurrent);
                var setting_battery_dischargemaxcurrent = FindViewById<EditText>(Resource.Id.setting_battery_dischargemaxcurrent);
                var setting_battery_dischargemindepth = FindViewById<EditText>(Resource.Id.setting_battery_dischargemindepth);
                var setting_battery_dischargeminvoltage = FindViewById<EditText>(Resource.Id.setting_battery_dischargeminvoltage);
                var setting_battery_float_current = FindViewById<EditText>(Resource.Id.setting_battery_float_current);
                var setting_battery_float_time = FindViewById<EditText>(Resource.Id.setting_battery_float_time);
                var setting_battery_float_voltage = FindViewById<EditText>(Resource.Id.setting_battery_float_voltage);

                // Check which manufacturer type
                string manu = (string)manufacturer_spinner.SelectedItem;
                string model = (string)model_spinner.SelectedItem;
                // SonnenBatterie and Trojan lock the charge and discharge current fields and the
                // minimum discharge depth.
                bool is_agm = manu.Equals(BatteryManufacturer.SonnenBatterie.ToString()) || manu.Equals(BatteryManufacturer.Trojan.ToString());
                bool auto_detect = HardwareSettings.Instance.BMSDetected.Value;
                bool user_setting = ((string)manufacturer_spinner.SelectedItem).Equals(BatteryManufacturer.Custom.ToString());
                // The capacity field is editable for Custom, PylonTech, CellularPower and for LGes
                // only with the RESUPlus model.
                bool capacity_enable = ( user_setting || 
                                         manu.Equals(BatteryManufacturer.PylonTech.ToString()) ||
                                         (manu.Equals(BatteryManufacturer.LGes.ToString()) && model.Equals(BatteryModel.RESUPlus.ToString())) || 
                                         manu.Equals(BatteryManufacturer.CellularPower.ToString()) );
                // Only Custom and CellularPower allow editing the maximum charge voltage.
                bool edit_data_enable =  user_setting || manu.Equals(BatteryManufacturer.CellularPower.ToString());
                // This flag covers Custom and CellularPower and is applied to the minimum
                // discharge voltage field below.
                bool charge_current_enable = user_setting || manu.Equals(BatteryManufacturer.CellularPower.ToString());

                // RelionLi and Alpha take their current limits from scaled profile values, so
                // their charge and discharge current fields are locked.
                bool load_default_enable = manu.Equals(BatteryManufacturer.RelionLi.ToString()) || manu.Equals(BatteryManufacturer.Alpha.ToString());

                bool pro_arri_float_user_setting = (user_setting || manu.Equals(BatteryManufacturer.CellularPower.ToString()));
                // Controls the voltage and capacity rows: they are shown for RelionLi, Alpha and
                // for LGes only with the M48063P3S or M48126P3S models.
                bool can_change_float = manu.Equals(BatteryManufacturer.RelionLi.ToString()) || manu.Equals(BatteryManufacturer.Alpha.ToString()) || (manu.Equals(BatteryManufacturer.LGes.ToString()) && (model.Equals(BatteryModel.M48063P3S.ToString()) || model.Equals(BatteryModel.M48126P3S.ToString())));

                // Example: with a BMS and float settings already on, the flag is true for any
                // manufacturer; without a BMS it is false only for Alpha.
                m_bShouldSetFloatSetting = (auto_detect && HardwareSettings.Instance.FloatSettingsEnable == true) || (!auto_detect && !manu.Equals(BatteryManufacturer.Alpha.ToString()));

                manufacturer_spinner.Enabled = true;
                model_spinner.Enabled = true;

                capacity_edit_text.Enabled = capacity_enable;
                // Editable fields are drawn in red and locked ones in dark gray; each pair of
                // lines below follows the same pattern.
                capacity_edit_text.SetTextColor(capacity_edit_text.Enabled ? Color.Red : Color.DarkGray);
                setting_battery_chargemaxvoltage.Enabled = edit_data_enable;
                setting_battery_chargemaxvoltage.SetTextColor(setting_battery_chargemaxvoltage.Enabled ? Color.Red : Color.DarkGray);
                // Both current limits stay editable unless the manufacturer is SonnenBatterie,
                // Trojan, RelionLi or Alpha.
                setting_battery_chargemaxcurrent.Enabled = !is_agm && !load_default_enable;
                setting_battery_chargemaxcurrent.SetTextColor(setting_battery_chargemaxcurrent.Enabled ? Color.Red : Color.DarkGray);
                setting_battery_dischargemaxcurrent.Enabled = !is_agm && !load_default_enable;
                setting_battery_dischargemaxcurrent.SetTextColor(setting_battery_dischargemaxcurrent.Enabled ? Color.Red : Color.DarkGray);
                // The minimum discharge voltage follows the Custom-or-CellularPower flag, the same
                // set as the charge voltage.
                setting_battery_dischargeminvoltage.Enabled = charge_current_enable;
                setting_battery_dischargeminvoltage.SetTextColor(setting_battery_dischargeminvoltage.Enabled ? Color.Red : Color.DarkGray);
                // Only SonnenBatterie and Trojan lock the minimum discharge depth.
                setting_battery_dischargemindepth.Enabled = !is_agm;
                setting_battery_dischargemindepth.SetTextColor(setting_battery_dischargemindepth.Enabled ? Color.Red : Color.DarkGray);
                // The three float fields are editable only for Custom and CellularPower; whether
                // they are visible at all is decided by m_bShouldSetFloatSetting below.
                setting_battery_float_current.Enabled = pro_arri_float_user_setting;
                setting_battery_float_current.SetTextColor(setting_battery_float_current.Enabled ? Color.Red : Color.DarkGray);
                setting_battery_float_time.Enabled = pro_arri_float_user_setting;
                setting_battery_float_time.SetTextColor(setting_battery_float_time.Enabled ? Color.Red : Color.DarkGray);
                setting_battery_float_voltage.Enabled = pro_arri_float_user_setting;
                setting_battery_float_voltage.SetTextColor(setting_battery_float_voltage.Enabled ? Color.Red : Color.DarkGray);

                // Gone removes the rows from the layout entirely, rather than leaving blank space.
                setting_battery_voltage_linear.Visibility = can_change_float ? ViewStates.Visible : ViewStates.Gone;
                setting_battery_capacity_linear.Visibility = can_change_float ? ViewStates.Visible : ViewStates.Gone;

                // The float rows follow the flag computed above, so they can be visible but
                // locked, for example for RelionLi without a BMS.
                SetFloatSettingSectionVisibility(m_bShouldSetFloatSetting);
            }
            catch (Exception e)
            {
                // A failure here is logged under this method's name and ends in the same dialog as
                // OnCreate, which returns to MainActivity.
                ExceptionProperties properties = new ExceptionProperties(){ThrownException = e,
                                                                           ExceptionLocation = new ExceptionLocation(){
                                                                               Method = "RefreshUIElement", Class = nameof(SettingInstallerSettingBattery), NameSpace = "LorviTix"}
                                                                          };
                ExceptionHandler.HandleException(properties);

                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_error),
                                                              GetString(Resource.String.message_exception_unknown),
                                                              GetString(Resource.String.message_btn_confirm),
                                                              new Action(() =>
                                                              {
                                                                  Intent intent = new Intent(this, typeof(MainActivity));
                                                                  StartActivity(intent);
                                                              }), true);
            }
        }

        /// <summary>
        /// Fills the value fields. It starts from the stored settings, then applies
        /// per-manufacturer rules: RelionLi and Alpha are scaled by the multiplier, CellularPower
        /// uses formulas based on capacity, and Custom and PylonTech use the typed capacity. Next
        /// it may replace everything with profile defaults, enforces a 50 floor on capacity, and
        /// applies the LG M48 multiplier. set_default loads unscaled defaults; is_set reads the
        /// multiplier or capacity the user typed.
        /// </summary>
        private void RefreshUIValues(bool set_default = false, bool is_set = false)
        {
            try
            {
                var manufacturer_spinner = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_manufacturer);
                BatteryManufacturer manufacturer = BatteryManufacturer.SonnenBatterie;
                // Enum.TryParse assigns its out value either way, so the initial assignment never
                // survives. A name that is not a manufacturer becomes SonnenBatterie.
                manufacturer = Enum.TryParse((string)manufacturer_spinner.SelectedItem, out manufacturer) ? manufacturer : BatteryManufacturer.SonnenBatterie;
                var model_spinner = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_model);
                BatteryModel model = BatteryModel.E48;
                // A model name that does not parse becomes UnderSpec, which is then used for the
                // profile lookups below.
                model = Enum.TryParse((string)model_spinner.SelectedItem, out model) ? model : BatteryModel.UnderSpec;

                var capacity_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_capacity);
                var setting_battery_chargemaxvoltage = FindViewById<EditText>(Resource.Id.setting_battery_chargemaxvoltage);
                var setting_battery_chargemaxcurrent = FindViewById<EditText>(Resource.Id.setting_battery_chargemaxcurrent);
                var setting_battery_dischargeminvoltage = FindViewById<EditText>(Resource.Id.setting_battery_dischargeminvoltage);
                var setting_battery_dischargemaxcurrent = FindViewById<EditText>(Resource.Id.setting_battery_dischargemaxcurrent);
                var setting_battery_dischargemindepth = FindViewById<EditText>(Resource.Id.setting_battery_dischargemindepth);
                var setting_battery_float_voltage = FindViewById<EditText>(Resource.Id.setting_battery_float_voltage);
                var setting_battery_float_current = FindViewById<EditText>(Resource.Id.setting_battery_float_current);
                var setting_battery_float_time = FindViewById<EditText>(Resource.Id.setting_battery_float_time);
                var capacity_set_text = FindViewById<EditText>(Resource.Id.setting_battery_capacity_text);

                bool auto_detect = HardwareSettings.Instance.BMSDetected.Value;

                // Every value starts as the stored setting, so any branch that does not apply
                // leaves the stored number in the field.
                int capacity = HardwareSettings.Instance.BatteryCapacity.Value;
                double chargemaxvoltage = HardwareSettings.Instance.ChargeMaxVoltage;
                double chargemaxcurrent = HardwareSettings.Instance.ChargeMaxCurrent;
                double dischargeminvoltage = HardwareSettings.Instance.DischargeMinVoltage;
                double dischargemaxcurrent = HardwareSettings.Instance.DischargeMaxCurrent;
                int dischargemindepth = HardwareSettings.Instance.DischargeDepth;
                double float_voltage = HardwareSettings.Instance.FloatVoltage;
                double float_current = HardwareSettings.Instance.FloatCurrent;
                int float_time = HardwareSettings.Instance.FloatTime;

                // Number of battery units; 1 unless a multiplier is read or derived below.
                int unit_count = 1;
                bool is_relion_or_alpha = manufacturer == BatteryManufacturer.RelionLi || manufacturer == BatteryManufacturer.Alpha;

                // RelionLi and Alpha are configured as a count of identical units of the profile's
                // size.
                if (is_relion_or_alpha)
                {
                    var default_setting = BatteryProfiles.GetBatteryDefaults(manufacturer, model);

                    if (is_set)
                    {
                        // if input is not an int
                        if(Int32.TryParse(capacity_set_text.Text, out unit_count) == false)
                        {
                            unit_count = 1;
                        }

                        // Example: with 3 units and a profile charge current of 30, 90 is computed
                        // and then clamped to 85. The discharge current is clamped at 100 and the
                        // float current at 5; the voltages, depth and float time come from the
                        // profile unscaled.
                        capacity = default_setting.Capacity * unit_count;
                        chargemaxvoltage = default_setting.ChargeMaxVoltage;
                        chargemaxcurrent = default_setting.ChargeMaxCurrent * unit_count;
                        chargemaxcurrent = chargemaxcurrent > 85 ? 85 : chargemaxcurrent;
                        dischargeminvoltage = default_setting.DischargeMinVoltage;
                        dischargemaxcurrent = default_setting.DischargeMaxCurrent * unit_count;
                        dischargemaxcurrent = dischargemaxcurrent > 100 ? 100 : dischargemaxcurrent;
                        dischargemindepth = default_setting.MinimumSoC;
                        float_voltage = default_setting.FloatVoltage;
                        float_current = default_setting.FloatCurrent * unit_count;
                        float_current = float_current > 5 ? 5 : float_current;
                        float_time = default_setting.FloatTimeInMinutes;
                    }
                    else
                    {
                        // Integer division rounds down. For example, a stored capacity of 250 with
                        // a 100 profile unit shows 2 in the multiplier field, and writing that
                        // field can raise its TextChanged handler.
                        unit_count = capacity / default_setting.Capacity;
                        capacity_set_text.Text = unit_count.ToString();
                    }
                }

                // Check if is Cellular Power
                bool is_cellular = manufacturer == BatteryManufacturer.CellularPower;

                // CellularPower recalculates its limits from the typed capacity only when is_set
                // is true; otherwise the stored values stay.
                if(is_cellular)
                {
                    var default_setting = BatteryProfiles.GetBatteryDefaults(manufacturer, model);
                    if(is_set)
                    {
                        // if input is not an int
                        if(Int32.TryParse(capacity_edit_text.Text, out capacity) == false)
                        {
                            // A capacity that does not parse falls back to the profile capacity
                            // before the limits are derived.
                            capacity = default_setting.Capacity;
                        }

                        chargemaxvoltage = default_setting.ChargeMaxVoltage;
                        // capacity is an int, so this division truncates before widening: 210
                        // gives 52, not 52.5, and anything from 344 upward gives at least 86,
                        // which is clamped to 85.
                        chargemaxcurrent = capacity / 4;
                        chargemaxcurrent = chargemaxcurrent > 85 ? 85 : chargemaxcurrent;
                        dischargeminvoltage = default_setting.DischargeMinVoltage;
                        // Example: a capacity of 200 gives 80 for the discharge current and 12 for
                        // the float current, which the next clamp lowers to 5.
                        dischargemaxcurrent = capacity * 0.4;
                        dischargemaxcurrent = dischargemaxcurrent > 100 ? 100 : dischargemaxcurrent;
                        dischargemindepth = default_setting.MinimumSoC;
                        float_voltage = default_setting.FloatVoltage;
                        float_current = capacity * 0.06;
                        float_current = float_current > 5 ? 5 : float_current;
                        float_time = default_setting.FloatTimeInMinutes;
                    }
                }

                // For Custom and PylonTech, the typed capacity is kept, falling back to the stored
                // capacity when the text is not an integer; the other values stay as stored.
                if (manufacturer == BatteryManufacturer.Custom || manufacturer == BatteryManufacturer.PylonTech)
                {
                    if (Int32.TryParse(capacity_edit_text.Text, out capacity) == false)
                    {
                        // Can't parse that into a valid number, restore the stored value
                        capacity = HardwareSettings.Instance.BatteryCapacity.Value;
                    }
                }

                // Check if set to default?
                if (set_default)
                {
                    // Defaults replace every value, including any scaling done above, and are not
                    // multiplied by any unit count.
                    var default_setting = BatteryProfiles.GetBatteryDefaults(manufacturer, model);

                    capacity = default_setting.Capacity;
                    chargemaxvoltage = default_setting.ChargeMaxVoltage;
                    chargemaxcurrent = default_setting.ChargeMaxCurrent;
                    dischargeminvoltage = default_setting.DischargeMinVoltage;
                    dischargemaxcurrent = default_setting.DischargeMaxCurrent;
                    dischargemindepth = default_setting.MinimumSoC;
                    float_voltage = default_setting.FloatVoltage;
                    float_current = default_setting.FloatCurrent;
                    float_time = default_setting.FloatTimeInMinutes;
                    // The RelionLi and Alpha multiplier is reset to 1 to match the unscaled
                    // default capacity.
                    if(is_relion_or_alpha)
                    {
                        unit_count = 1;
                        capacity_set_text.Text = unit_count.ToString();
                    }
                }
                else
                {
                    // This uses the same formula as RefreshUIElement. With set_default true the
                    // flag keeps the value RefreshUIElement last gave it.
                    m_bShouldSetFloatSetting = (auto_detect && HardwareSettings.Instance.FloatSettingsEnable == true) || (!auto_detect && !manufacturer.Equals(BatteryManufacturer.Alpha));
                }

                // Readjust capacity base on the list
                capacity = capacity > 50 ? capacity : 50;  // Minimum is 50 Ah

                // Check for some battery that have very limited configurable capacity
                if (manufacturer == BatteryManufacturer.LGes)
                {
                    // This check runs after the 50 floor, so in the is_set paths the multiplier
                    // alone decides the capacity of the LG M48 models.
                    if (model == BatteryModel.M48063P3S)
                    {

                        // Unless the multiplier field was edited, the LG M48 multiplier is derived
                        // from the capacity by integer division.
                        // For example, if capacity is 1.5 times the module value, the field shows
                        // 1.
                        if (is_set)
                        {
                            // Text that is not an integer counts as one unit.
                            unit_count = Int32.TryParse(capacity_set_text.Text, out unit_count) ? unit_count : 1;
                            capacity = new LGM48063P3SDefault().Capacity * unit_count;
                        }
                        else
                        {
                            // Example: a capacity of 150 with a module capacity of 63 gives 2
                            // units, since 150 / 63 is 2.38 rounded down.
                            unit_count = capacity / new LGM48063P3SDefault().Capacity;
                            capacity_set_text.Text = unit_count.ToString();
                        }
                    }
                    else if (model == BatteryModel.M48126P3S)
                    {
                        // Same rule as the model above, using the larger module's capacity.
                        if (is_set)
                        {
                            unit_count = Int32.TryParse(capacity_set_text.Text, out unit_count) ? unit_count : 1;
                            capacity = new LGM48126P3SDefault().Capacity * unit_count;
                        }
                        else
                        {
                            unit_count = capacity / new LGM48126P3SDefault().Capacity;
                            capacity_set_text.Text = unit_count.ToString();
                        }
                    }
                }

                // Update UI
                capacity_edit_text.Text = capacity.ToString();
                // Writing the capacity field just above raises its AfterTextChanged handler, which
                // for CellularPower rewrites these fields from the capacity before the lines below
                // write them again.
                setting_battery_chargemaxvoltage.Text = chargemaxvoltage.ToString();
                setting_battery_chargemaxcurrent.Text = chargemaxcurrent.ToString();
                setting_battery_float_voltage.Text = float_voltage.ToString();
                setting_battery_float_current.Text = float_current.ToString();
                setting_battery_float_time.Text = float_time.ToString();
                setting_battery_dischargeminvoltage.Text = dischargeminvoltage.ToString();
                setting_battery_dischargemaxcurrent.Text = dischargemaxcurrent.ToString();
                setting_battery_dischargemindepth.Text = dischargemindepth.ToString();
            }
            catch (Exception e)
            {
                ExceptionProperties exception = new ExceptionProperties(){ThrownException = e, 
                                                                          ExceptionLocation = new ExceptionLocation(){ Method = "RefreshUIValues", 
                                                                                                                       Class = nameof(SettingInstallerSettingBattery), 
                                                                                                                       NameSpace = "LorviTix"}};
                ExceptionHandler.HandleException(exception);

                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_error),
                                                              GetString(Resource.String.message_exception_unknown),
                                                              GetString(Resource.String.message_btn_confirm),
                                                              new Action(() =>
                {
                    Intent intent = new Intent(this, typeof(MainActivity));
                    StartActivity(intent);
                }), true);
            }
        }

        /// <summary>
        /// Writes only the capacity field, choosing the model's default capacity when the selected
        /// model differs from the stored one and the stored capacity otherwise. It is called from
        /// the model handler and the multiplier handler when a BMS is detected.
        /// </summary>
        private void RefreshBatteryCapacity()
        {
            var manufacturer_spinner = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_manufacturer);
            BatteryManufacturer manufacturer = BatteryManufacturer.SonnenBatterie;
            manufacturer = Enum.TryParse((string)manufacturer_spinner.SelectedItem, out manufacturer) ? manufacturer : BatteryManufacturer.SonnenBatterie;
            var model_spinner = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_model);
            BatteryModel model = BatteryModel.E48;
            model = Enum.TryParse((string)model_spinner.SelectedItem, out model) ? model : BatteryModel.UnderSpec;

            var capacity_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_capacity);

            // Only the model is compared with the stored setting; the manufacturer plays no part
            // in taking the else branch.
            if (model != HardwareSettings.Instance.BatteryModel)
            {
                switch (manufacturer)
                {
                    case BatteryManufacturer.LGes:
                        switch (model)
                        {
                            case BatteryModel.RESU3_3:
                                capacity_edit_text.Text = new LGRESU3_3Default().Capacity.ToString(); break;
                            case BatteryModel.RESU6_4:
                                capacity_edit_text.Text = new LGRESU6_4Default().Capacity.ToString(); break;
                            case BatteryModel.RESU6_5:
                                capacity_edit_text.Text = new LGRESU6_5Default().Capacity.ToString(); break;
                            case BatteryModel.RESU10:
                                capacity_edit_text.Text = new LGRESU10Default().Capacity.ToString(); break;
                            case BatteryModel.RESUPlus:
                                capacity_edit_text.Text = new LGRESUPlusDefault().Capacity.ToString(); break;
                            // The LG M48 models use the module capacity times the multiplier
                            // field, with text that is not an integer counting as 1; for example,
                            // a multiplier of 2 doubles the module capacity.
                            case BatteryModel.M48063P3S:
                                {
                                    var set_times_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_capacity_text);
                                    int times = 0;
                                    times = Int32.TryParse(set_times_edit_text.Text, out times) ? times : 1;
                                    capacity_edit_text.Text = (new LGM48063P3SDefault().Capacity * times).ToString();
                                    break;
                                }
                            case BatteryModel.M48126P3S:
                                {
                                    var set_times_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_capacity_text);
                                    int times = 0;
                                    times = Int32.TryParse(set_times_edit_text.Text, out times) ? times : 1;
                                    capacity_edit_text.Text = (new LGM48126P3SDefault().Capacity * times).ToString();
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    // PylonTech always gets the U2000A default capacity, whatever model is
                    // selected.
                    case BatteryManufacturer.PylonTech:
                        capacity_edit_text.Text = new PylonU2000ADefault().Capacity.ToString();
                        break;
                    // UltraHunte gets a fixed 50, the same figure as the capacity floor in
                    // RefreshUIValues.
                    case BatteryManufacturer.UltraHunte:
                        capacity_edit_text.Text = 50.ToString();
                        break;
                    // Other manufacturers, and LG models not listed above, leave the capacity
                    // field as it is.
                    default:
                        break;
                }
            }
            else
            {
                // Returning to the stored model restores the stored capacity rather than a profile
                // default.
                capacity_edit_text.Text = HardwareSettings.Instance.BatteryCapacity.ToString();
            }

        }

        /// <summary>
        /// Recomputes the CellularPower limits for a given capacity and writes them to every field
        /// except capacity. This lets the capacity field's AfterTextChanged handler call it without
        /// triggering itself again. The formulas match the CellularPower branch of RefreshUIValues.
        /// </summary>
        private void RefreshBatteryConfigureWithCapacity_Cellular(int capacity, BatteryManufacturer manufacturer, BatteryModel model)
        {
            // Set default
            var default_setting = BatteryProfiles.GetBatteryDefaults(manufacturer, model);

            // These stored values are all overwritten below; only the profile and the capacity
            // argument decide what is shown.
            double chargemaxvoltage = HardwareSettings.Instance.ChargeMaxVoltage;
            double chargemaxcurrent = HardwareSettings.Instance.ChargeMaxCurrent;
            double dischargeminvoltage = HardwareSettings.Instance.DischargeMinVoltage;
            double dischargemaxcurrent = HardwareSettings.Instance.DischargeMaxCurrent;
            int dischargemindepth = HardwareSettings.Instance.DischargeDepth;
            double float_voltage = HardwareSettings.Instance.FloatVoltage;
            double float_current = HardwareSettings.Instance.FloatCurrent;
            int float_time = HardwareSettings.Instance.FloatTime;

            chargemaxvoltage = default_setting.ChargeMaxVoltage;
            // Integer division again: 50 gives 12, 100 gives 25, and 400 gives 100, which is
            // clamped to 85.
            chargemaxcurrent = capacity / 4;
            chargemaxcurrent = chargemaxcurrent > 85 ? 85 : chargemaxcurrent;
            dischargeminvoltage = default_setting.DischargeMinVoltage;
            // Example: a capacity of 100 gives 40 for the discharge current and 6 for the float
            // current, which the float clamp lowers to 5.
            dischargemaxcurrent = capacity * 0.4;
            dischargemaxcurrent = dischargemaxcurrent > 100 ? 100 : dischargemaxcurrent;
            dischargemindepth = default_setting.MinimumSoC;
            float_voltage = default_setting.FloatVoltage;
            float_current = capacity * 0.06;
            float_current = float_current > 5 ? 5 : float_current;
            float_time = default_setting.FloatTimeInMinutes;


            var setting_battery_chargemaxvoltage = FindViewById<EditText>(Resource.Id.setting_battery_chargemaxvoltage);
            var setting_battery_chargemaxcurrent = FindViewById<EditText>(Resource.Id.setting_battery_chargemaxcurrent);
            var setting_battery_dischargeminvoltage = FindViewById<EditText>(Resource.Id.setting_battery_dischargeminvoltage);
            var setting_battery_dischargemaxcurrent = FindViewById<EditText>(Resource.Id.setting_battery_dischargemaxcurrent);
            var setting_battery_dischargemindepth = FindViewById<EditText>(Resource.Id.setting_battery_dischargemindepth);
            var setting_battery_float_voltage = FindViewById<EditText>(Resource.Id.setting_battery_float_voltage);
            var setting_battery_float_current = FindViewById<EditText>(Resource.Id.setting_battery_float_current);
            var setting_battery_float_time = FindViewById<EditText>(Resource.Id.setting_battery_float_time);

            // The capacity field is not written here, so the capacity the user is typing stays as
            // entered.
            setting_battery_chargemaxvoltage.Text = chargemaxvoltage.ToString();
            setting_battery_chargemaxcurrent.Text = chargemaxcurrent.ToString();
            setting_battery_float_voltage.Text = float_voltage.ToString();
            setting_battery_float_current.Text = float_current.ToString();
            setting_battery_float_time.Text = float_time.ToString();
            setting_battery_dischargeminvoltage.Text = dischargeminvoltage.ToString();
            setting_battery_dischargemaxcurrent.Text = dischargemaxcurrent.ToString();
            setting_battery_dischargemindepth.Text = dischargemindepth.ToString();
        }

        // Return true if save setting successfully, otherwise false
        private bool SaveSetting()
        {
            // Stores each field in HardwareSettings first and checks the stored values afterwards.
            // Each failed check shows a dialog whose confirm action writes a clamped value, and
            // returns false; true is returned only when every check passes.
            try
            {
                // Save Battery Manufacturer
                var manufacturer_spinner = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_manufacturer);
                BatteryManufacturer manufacturer = BatteryManufacturer.SonnenBatterie;
                manufacturer = Enum.TryParse((string)manufacturer_spinner.SelectedItem, out manufacturer) ? manufacturer : BatteryManufacturer.SonnenBatterie;
                // The manufacturer and model are stored before any check, so they stay saved even
                // when a later check returns false.
                HardwareSettings.Instance.BatteryManufacturer = manufacturer;
                var model_spinner = FindViewById<Spinner>(Resource.Id.spinner_setting_battery_model);
                BatteryModel model = BatteryModel.E48;
                model = Enum.TryParse((string)model_spinner.SelectedItem, out model) ? model : BatteryModel.UnderSpec;
                HardwareSettings.Instance.BatteryModel = model;

                var capacity_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_capacity);
                var chargemaxvoltage_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_chargemaxvoltage);
                var chargemaxcurrent_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_chargemaxcurrent);

                bool auto_detect = HardwareSettings.Instance.BMSDetected.Value;

                int capacity = 0;

                // A field that does not parse keeps the previous stored value instead of failing.
                HardwareSettings.Instance.BatteryCapacity = Int32.TryParse(capacity_edit_text.Text, out capacity) ? capacity : HardwareSettings.Instance.BatteryCapacity;
                // capacity_dou is reused as the parse target for every floating-point field below.
                HardwareSettings.Instance.ChargeMaxVoltage = Double.TryParse(chargemaxvoltage_edit_text.Text, out double capacity_dou) ? capacity_dou : HardwareSettings.Instance.ChargeMaxVoltage;
                HardwareSettings.Instance.ChargeMaxCurrent = Double.TryParse(chargemaxcurrent_edit_text.Text, out capacity_dou) ? capacity_dou : HardwareSettings.Instance.ChargeMaxCurrent;

                if(manufacturer == BatteryManufacturer.PylonTech)
                {
                    // Rounds capacity/50 half up. For example, 120 gives 2.9 and truncates to 2,
                    // which gives 90 for both automatic currents: the charge limit is clamped to
                    // 85 and the discharge limit stays 90.
                    int custom_plus = (int)(HardwareSettings.Instance.BatteryCapacity.GetValueOrDefault() / 50.0 + 0.5);
                    // setup base config
                    HardwareSettings.Instance.BatteryChargeSettingsAuto.Current = (custom_plus * 45);
                    HardwareSettings.Instance.BatteryChargeSettingsAuto.Current = (HardwareSettings.Instance.BatteryChargeSettingsAuto.Current > 85) ? 85 : HardwareSettings.Instance.BatteryChargeSettingsAuto.Current;
                    HardwareSettings.Instance.BatteryDischargeSettingsAuto.Current = (custom_plus * 45);
                    HardwareSettings.Instance.BatteryDischargeSettingsAuto.Current = (HardwareSettings.Instance.BatteryDischargeSettingsAuto.Current > 100) ? 100 : HardwareSettings.Instance.BatteryDischargeSettingsAuto.Current;
                }
                else if(manufacturer == BatteryManufacturer.LGes)
                {
                    // LGes always gets the upper limits used elsewhere: 100 for discharge and 85
                    // for charge.
                    HardwareSettings.Instance.BatteryDischargeSettingsAuto.Current = 100;
                    HardwareSettings.Instance.BatteryChargeSettingsAuto.Current = 85;
                }

                // Without a BMS, a charge current above 85 goes straight to the final else. With a
                // BMS, the 85 cap does not apply here, and the check below compares the override
                // with the automatic limit instead.
                if (auto_detect || HardwareSettings.Instance.ChargeMaxCurrent <= 85 )
                {
                    // Check if battery setting is valid
                    if ((auto_detect && (HardwareSettings.Instance.ChargeCurrentOverride.Value > HardwareSettings.Instance.BatteryChargeSettingsAuto.CurrentValue)) || HardwareSettings.Instance.ChargeMaxCurrent < 0)
                    {
                        // The limit in the message and in the confirm action is the automatic
                        // charge current with a BMS and 85 without one.
                        MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                      string.Format(Resources.GetString(Resource.String.message_battery_setting_charge_too_high), auto_detect ? HardwareSettings.Instance.BatteryChargeSettingsAuto.CurrentValue : 85),
                                                                      Resources.GetString(Resource.String.message_btn_confirm),
                                                                      new Action(() => {
                                                                            HardwareSettings.Instance.ChargeMaxCurrent = auto_detect ? HardwareSettings.Instance.BatteryChargeSettingsAuto.CurrentValue : 85;
                                                                        }), true);
                        return false;
                    }
                    else if((HardwareSettings.Instance.BatteryModel == BatteryModel.HxA && HardwareSettings.Instance.ChargeMaxVoltage > 60) || 
                             (HardwareSettings.Instance.BatteryModel == BatteryModel.HxB && HardwareSettings.Instance.ChargeMaxVoltage > 58) || 
                            (HardwareSettings.Instance.ChargeMaxVoltage < 0) )
                    {
                        // HxA allows up to 60 and HxB up to 58. A negative voltage on any other
                        // model is also rejected, but its message and confirm action use 58.
                        MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                      string.Format(Resources.GetString(Resource.String.message_battery_setting_voltage_too_high),
                                                                        HardwareSettings.Instance.BatteryModel == BatteryModel.HxA ? 60 : 58),
                                                                      Resources.GetString(Resource.String.message_btn_confirm),
                                                                      new Action(() => {
                                                                            HardwareSettings.Instance.ChargeMaxVoltage = HardwareSettings.Instance.BatteryModel == BatteryModel.HxA ? 60 : 58;
                                                                      }), true);
                        return false;
                    }

                    var dischargeminvoltage_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_dischargeminvoltage);
                    var dischargemaxcurrent_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_dischargemaxcurrent);
                    var dischargemindepth_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_dischargemindepth);

                    // Discharge values are read only after the charge checks pass, so a charge
                    // error leaves the stored discharge values untouched.
                    HardwareSettings.Instance.DischargeMinVoltage = Double.TryParse(dischargeminvoltage_edit_text.Text, out capacity_dou) ? capacity_dou : HardwareSettings.Instance.DischargeMinVoltage;
                    HardwareSettings.Instance.DischargeMaxCurrent = Double.TryParse(dischargemaxcurrent_edit_text.Text, out capacity_dou) ? capacity_dou : HardwareSettings.Instance.DischargeMaxCurrent;
                    HardwareSettings.Instance.DischargeDepth = Int32.TryParse(dischargemindepth_edit_text.Text, out capacity) ? capacity : HardwareSettings.Instance.DischargeDepth;

                    // Same gate as for charging: without a BMS, a discharge current above 100 goes
                    // to the matching else.
                    if (auto_detect || HardwareSettings.Instance.DischargeMaxCurrent <= 100)
                    {
                        // Check if battery setting is valid
                        if ((auto_detect && HardwareSettings.Instance.DischargeCurrentOverride > HardwareSettings.Instance.BatteryDischargeSettingsAuto.CurrentValue) || HardwareSettings.Instance.DischargeMaxCurrent < 0)
                        {
                            // With a BMS, the limit shown and restored is the automatic discharge
                            // current; without one, it is 100.
                            MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                          string.Format(Resources.GetString(Resource.String.message_battery_setting_discharge_too_high), auto_detect ? HardwareSettings.Instance.BatteryDischargeSettingsAuto.CurrentValue : 100),
                                                                          Resources.GetString(Resource.String.message_btn_confirm),
                                                                          new Action(() => {
                                                                              HardwareSettings.Instance.DischargeMaxCurrent = auto_detect ? HardwareSettings.Instance.BatteryDischargeSettingsAuto.CurrentValue : 100;
                                                                          }), true);
                            return false;
                        }
                        // If the Discharge Min Voltage input is invalid
                        else if (HardwareSettings.Instance.DischargeMinVoltage < 0)
                        {
                            MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                          Resources.GetString(Resource.String.message_battery_setting_voltage_too_low),
                                                                          Resources.GetString(Resource.String.message_btn_confirm),
                                                                          new Action(() => {
                                                                            // Confirming resets the stored minimum discharge
                                                                            // voltage to 0.
                                                                            HardwareSettings.Instance.DischargeMinVoltage = 0;
                                                                          }), true);
                            return false;
                        }
                        else if ((!(HardwareSettings.Instance.BatteryModel == BatteryModel.HxA || HardwareSettings.Instance.BatteryModel == BatteryModel.HxB) && HardwareSettings.Instance.DischargeDepth < 0) || 
                                 ((HardwareSettings.Instance.BatteryModel == BatteryModel.HxA || HardwareSettings.Instance.BatteryModel == BatteryModel.HxB) && HardwareSettings.Instance.DischargeDepth < 20) || 
                                (HardwareSettings.Instance.DischargeDepth > 100))
                        {
                            // The allowed depth is 20 to 100 for HxA and HxB and 0 to 100 for
                            // other models; confirming stores 0 whatever the model.
                            MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                      string.Format(Resources.GetString(Resource.String.message_battery_setting_depth_of_discharge_too_low),  (HardwareSettings.Instance.BatteryModel == BatteryModel.HxA || HardwareSettings.Instance.BatteryModel == BatteryModel.HxB) ? 20 : 0, 100),
                                                                      Resources.GetString(Resource.String.message_btn_confirm),
                                                                      new Action(() => {
                                                                          HardwareSettings.Instance.DischargeDepth = 0;
                                                                      }), true);
                            return false;
                        }

                        // Check if setting float
                        var float_voltage_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_float_voltage);
                        var float_current_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_float_current);
                        var float_time_edit_text = FindViewById<EditText>(Resource.Id.setting_battery_float_time);

                        // The float decision made during the last refresh is stored, and the float
                        // fields are read and checked only when it is true.
                        HardwareSettings.Instance.FloatSettingsEnable = m_bShouldSetFloatSetting;
                        if (HardwareSettings.Instance.FloatSettingsEnable == true)
                        {
                            // When float settings are disabled, the stored float values are left
                            // as they were.
                            HardwareSettings.Instance.FloatVoltage = Double.TryParse(float_voltage_edit_text.Text, out capacity_dou) ? capacity_dou : HardwareSettings.Instance.FloatVoltage;
                            HardwareSettings.Instance.FloatCurrent = Double.TryParse(float_current_edit_text.Text, out capacity_dou) ? capacity_dou : HardwareSettings.Instance.FloatCurrent;
                            HardwareSettings.Instance.FloatTime = Int32.TryParse(float_time_edit_text.Text, out capacity) ? capacity : HardwareSettings.Instance.FloatTime;

                            // Each float value must be zero or more; the first negative one found
                            // is reset to 0 by its dialog.
                            if (HardwareSettings.Instance.FloatVoltage < 0)
                            {
                                MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                              Resources.GetString(Resource.String.message_battery_setting_float_voltage_too_low),
                                                                              Resources.GetString(Resource.String.message_btn_confirm),
                                                                              new Action(() => {
                                                                              HardwareSettings.Instance.FloatVoltage = 0;
                                                                              }), true);
                                return false;
                            }
                            else if (HardwareSettings.Instance.FloatCurrent < 0)
                            {
                                MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                              Resources.GetString(Resource.String.message_battery_setting_float_current_too_low),
                                                                              Resources.GetString(Resource.String.message_btn_confirm),
                                                                              new Action(() => {
                                                                              HardwareSettings.Instance.FloatCurrent = 0;
                                                                              }), true);
                                return false;
                            }
                            else if (HardwareSettings.Instance.FloatTime < 0)
                            {
                                MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                              Resources.GetString(Resource.String.message_battery_setting_float_time_too_low),
                                                                              Resources.GetString(Resource.String.message_btn_confirm),
                                                                              new Action(() => {
                                                                              HardwareSettings.Instance.FloatTime = 0;
                                                                              }), true);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Reached only without a BMS and with a discharge current above 100;
                        // confirming stores 100.
                        MessageDialogHandler.ShowMessageWithOneButton(Resources.GetString(Resource.String.message_title_error),
                                                                      string.Format(Resources.GetString(Resource.String.message_battery_setting_discharge_too_high), 100),
                                                                      Resources.GetString(Resource.String.message_btn_confirm),
                                                                      new Action(() => {
                                                                          HardwareSettings.Instance.DischargeMaxCurrent = 100;
                                                                      }), true);
                        return false;
                    }
                }
                else
                {
                    // Reached only without a BMS and with a charge current above 85; confirming
                    // stores 85.
                    MessageDialogHandler.ShowMessageWithOneButton( Resources.GetString(Resource.String.message_title_error),
                                                                   string.Format(Resources.GetString(Resource.String.message_battery_setting_charge_too_high), 85),
                                                                   Resources.GetString(Resource.String.message_btn_confirm),
                                                                  new Action(() =>
                    {
                        HardwareSettings.Instance.ChargeMaxCurrent = 85;
                    }), true);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception during saving is logged. A save-failed dialog with an empty
                // confirm action is shown and false is returned, so OnNextButtonPressed reloads
                // the fields.
                ExceptionProperties properties = new ExceptionProperties(){ThrownException = e, 
                                                                           ExceptionLocation = new ExceptionLocation(){ Method = "SaveSetting",
                                                                                                                        Class = nameof(SettingInstallerSettingBattery), 
                                                                                                                        NameSpace = "LorviTix"}};
                ExceptionHandler.HandleException(properties);

                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_error),
                                                              GetString(Resource.String.message_battery_setting_save_failed),
                                                              GetString(Resource.String.message_btn_confirm),
                                                              new Action(() => { }), true);

                return false;
            }

            // Reached only when every branch above passed without returning false.
            return true;
        }

        /// <summary>
        /// Shows or hides the five float-related rows together, including the tail and bulk current
        /// rows, which have no value fields filled on this screen.
        /// </summary>
        private void SetFloatSettingSectionVisibility(bool show)
        {
            var float_voltage_linear = FindViewById<LinearLayout>(Resource.Id.setting_battery_floatvoltage_linear);
            var float_current_linear = FindViewById<LinearLayout>(Resource.Id.setting_battery_floatcurrent_linear);
            var float_tail_linear = FindViewById<LinearLayout>(Resource.Id.setting_battery_tailcurrent_linear);
            var float_bulk_linear = FindViewById<LinearLayout>(Resource.Id.setting_battery_bulkcurrent_linear);
            var float_time_linear = FindViewById<LinearLayout>(Resource.Id.setting_battery_floattime_linear);

            float_voltage_linear.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            float_current_linear.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            float_tail_linear.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            float_bulk_linear.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            float_time_linear.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }
    }

}
