/*
 * Lets the user choose an inverter operation type and mode, plus a power rate in watts, and keeps
 * them in ConfigData.Instance.DeviceConfigs.InverterOperation. OnCreate first builds both spinners
 * and their selection handlers, then fills them from the stored values, so the handlers exist
 * before the stored selection is applied. The type spinner decides which table rows show. The type
 * and the mode together decide whether the power rate row shows. The submit button stores type and
 * mode and opens the schedule list, while the back button checks the rate before storing all three
 * and returning to the user settings screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SeldeNex;
using LorviTix;
using Quanotia_App;
using Setting = SeldeNex.App.Setting;
using SeldeNex.App.AppData;
using Android.Text;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Status;

namespace LorviTix
{
    /// <summary>
    /// Back navigation goes through the OnBackButtonPressed override from ActivityWithBackButton.
    /// </summary>
    [Activity(
       Label = @"@string/setting_schedule_invertermode",
       ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    public class SettingScheduleSetupInverterMode : ActivityWithBackButton
    {
        /// <summary>
        /// Uses two separate try blocks, so a failure while wiring the controls still lets the
        /// stored values load. Each failure logs the exception and shows a dialog whose confirm
        /// button opens the user settings screen.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.InverterMode);

            try
            {
                //##########Mode
                var inverterModeSpinner = FindViewById<Spinner>(Resource.Id.inverterModeSpinner); 
                // These entries are compared with the literal "Set" below, so a type counts as Set
                // only on an exact, case-sensitive match.
                var inverterModeList = ListDataGenerator.Instance.GetInverterModeTypeList();
                // Both spinners are filled with plain strings, which is why the handlers can cast
                // SelectedItem to string.
                var adapterIM = new ArrayAdapter(this, Resource.Layout.SpinnerItemLayoutPlain, inverterModeList);
                adapterIM.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                inverterModeSpinner.Adapter = adapterIM;
                //#######Mode
                var inverterModeOperSpinner = FindViewById<Spinner>(Resource.Id.inverterModeOperationSpinner);

                // Runs when the type changes. Under "Set" the unit row shows and the mode row
                // hides, otherwise the reverse. The power rate row shows only under "Set" with a
                // mode other than "Auto" or "Conserve". For example, "Set" with "Auto" shows the
                // unit row and hides both others.
                inverterModeSpinner.ItemSelected += (sender, e) =>
                {
                    var inverterModeUnitRow = FindViewById<TableRow>(Resource.Id.invertermode_unit_row);
                    var inverterModeModeRow = FindViewById<TableRow>(Resource.Id.invertermode_mode_row);
                    var inverterModePowerRow = FindViewById<TableRow>(Resource.Id.invertermode_mode_powerrate_row);

                    string type =  (string)inverterModeSpinner.SelectedItem;
                    // Reads the other spinner's current item, so the result depends on both
                    // selections whichever one changed.
                    string mode = (string)inverterModeOperSpinner.SelectedItem;
                    
                    inverterModeUnitRow.Visibility = type.Equals("Set") ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                    inverterModeModeRow.Visibility = type.Equals("Set") ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
                    inverterModePowerRow.Visibility = type.Equals("Set") && mode.Equals("Auto") == false && mode.Equals("Conserve") == false ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                };
                //##Mode
                var inverterModeSetList = ListDataGenerator.Instance.GetInverterModeDisplayList_Set();
                // The operation spinner shows display names, whose positions line up with
                // GetInverterModeList_Set, the list of values that get stored.
                var adapterIM2 = new ArrayAdapter(this, Resource.Layout.SpinnerItemLayoutPlain, inverterModeSetList);
                adapterIM2.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                inverterModeOperSpinner.Adapter = adapterIM2;

                // Only the power rate row depends on the mode, so only that row is updated here,
                // by the same rule as in the type handler.
                inverterModeOperSpinner.ItemSelected += (s, e) => {
                    var inverterModePowerRow = FindViewById<TableRow>(Resource.Id.invertermode_mode_powerrate_row);

                    string type = (string)inverterModeSpinner.SelectedItem;
                    string mode = (string)inverterModeOperSpinner.SelectedItem;

                    inverterModePowerRow.Visibility = type.Equals("Set") && mode.Equals("Auto") == false && mode.Equals("Conserve") == false ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                };
                var modeBTN = FindViewById<Button>(Resource.Id.invertermode_mode_submit);
                // Stores the internal mode value at the displayed mode's position, as the back
                // button does.
                modeBTN.Click += (sender, e) =>
                {
                    ConfigData.Instance.DeviceConfigs.InverterOperation.Type = (string)inverterModeSpinner.SelectedItem;
                    ConfigData.Instance.DeviceConfigs.InverterOperation.Mode = ListDataGenerator.Instance.GetInverterModeList_Set()[inverterModeOperSpinner.SelectedItemPosition];

                    // Opens the schedule list, which reads its schedules from the same
                    // InverterOperation object.
                    var intentSetupInverterModewSchedule = new Intent(this, typeof(SettingScheduleSetupInverterModeSchedules));
                    StartActivity(intentSetupInverterModewSchedule);
                };
            }
            catch(Exception ex)
            {
                // Logs with a fixed method and class name, then shows a load failure alert;
                // confirming opens the user settings screen.
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation { Method = "OnCreate", Class = "SettingScheduleSetupInverterMode", NameSpace = "LorviTix" } });
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_DATA_LOAD), GetString(Resource.String.message_CONFIRM), () =>
                {
                    var intentSettingUserSettingActivity = new Intent(this, typeof(SettingUserSettingActivity));
                    StartActivity(intentSettingUserSettingActivity);
                }, is_cancelable: true);
            }
            //Init Fetch
            try
            {
                //##########Mode
                var inverterModeSpinner = FindViewById<Spinner>(Resource.Id.inverterModeSpinner);
                // Looks the controls up again by id because the first block's variables are out of
                // scope here.
                var inverterModeList = ListDataGenerator.Instance.GetInverterModeTypeList();
                // An unknown stored type falls back to the first entry, as the mode below does.
                int type_index = inverterModeList.IndexOf(ConfigData.Instance.DeviceConfigs.InverterOperation.Type);
                inverterModeSpinner.SetSelection(type_index >= 0 ? type_index : 0);

                //#######Mode
                var inverterModeOperSpinner = FindViewById<Spinner>(Resource.Id.inverterModeOperationSpinner);
                var inverterModeList_Set = ListDataGenerator.Instance.GetInverterModeList_Set();
                // The stored mode is an internal value, so it is looked up in the internal list,
                // and that position selects the matching display entry. A value not in the list
                // selects position 0.
                int mode_index = inverterModeList_Set.IndexOf(ConfigData.Instance.DeviceConfigs.InverterOperation.Mode);
                inverterModeOperSpinner.SetSelection(mode_index >= 0 ? mode_index : 0);

                // These rows are set directly here from the stored values rather than left to the
                // selection handlers.
                var inverterModeUnitRow = FindViewById<TableRow>(Resource.Id.invertermode_unit_row);
                var inverterModeModeRow = FindViewById<TableRow>(Resource.Id.invertermode_mode_row);
                // The unit and mode rows follow the stored Type, while the power row below follows
                // the spinners' current items.
                inverterModeUnitRow.Visibility = ConfigData.Instance.DeviceConfigs.InverterOperation.Type.Equals("Set") ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                inverterModeModeRow.Visibility = !ConfigData.Instance.DeviceConfigs.InverterOperation.Type.Equals("Set") ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;

                var inverterModePowerRow = FindViewById<TableRow>(Resource.Id.invertermode_mode_powerrate_row);
                string type = (string)inverterModeSpinner.SelectedItem;
                string mode = (string)inverterModeOperSpinner.SelectedItem;
                inverterModePowerRow.Visibility = type.Equals("Set") && mode.Equals("Auto") == false && mode.Equals("Conserve") == false? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;

                var inverterModePowerRate = FindViewById<EditText>(Resource.Id.invertermode_mode_input);
                // Shows the stored rate with no decimal places.
                inverterModePowerRate.Text = ConfigData.Instance.DeviceConfigs.InverterOperation.PowerInWatts.ToString("0");

            }
            catch(Exception ex)
            {
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation { Method = "OnCreate", Class = "SettingScheduleSetupInverterMode", NameSpace = "LorviTix" } });
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_DATA_LOAD), GetString(Resource.String.message_CONFIRM), () =>
                {
                    var intentSettingUserSettingActivity = new Intent(this, typeof(SettingUserSettingActivity));
                    StartActivity(intentSettingUserSettingActivity);
                }, is_cancelable: true);
            }
        }

        /// <summary>
        /// Checks the rate and either shows an error and stays, or saves type, mode and power rate
        /// into ConfigData and opens the user settings screen.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                var inverterModeSpinner = FindViewById<Spinner>(Resource.Id.inverterModeSpinner);
                var inverterModeOperSpinner = FindViewById<Spinner>(Resource.Id.inverterModeOperationSpinner);
                var inverterModePowerRate = FindViewById<EditText>(Resource.Id.invertermode_mode_input);

                // A negative number such as "-20" parses to -20, so the checks below refuse it
                // only for the two modes that need a rate.
                int powerRate = 0;
                // Text that is empty or not a whole number counts as 0.
                int.TryParse(inverterModePowerRate.Text, out powerRate);

                //Sub Validation
                string mode = (string)inverterModeOperSpinner.SelectedItem;

                // Compares display strings, so these literals must match the spinner entries
                // exactly.
                bool isSetMode = ((string)inverterModeSpinner.SelectedItem).Equals("Set");
                // Only "Charge Battery" and "Discharge Battery" under "Set" need a rate; it must
                // be at least 1 and at most MAX_INVERTERMODE_POWER. A refused rate keeps the
                // screen open and stores nothing.
                if (isSetMode && (mode.Equals("Charge Battery") || mode.Equals("Discharge Battery")) && powerRate <= 0)
                {
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_SET_INV_MODE_RATE), GetString(Resource.String.message_CONFIRM), null, is_cancelable: true);
                    // Returning true here skips both the base handler and the save below.
                    return true;
                }
                else if(isSetMode && (mode.Equals("Charge Battery") || mode.Equals("Discharge Battery")) && powerRate > Setting.SCHEDULE_SETTING.MAX_INVERTERMODE_POWER)
                {
                    // The maximum is formatted into the message text.
                    MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), string.Format(GetString(Resource.String.message_FAIL_SET_INV_MODE_RATE_MAX), Setting.SCHEDULE_SETTING.MAX_INVERTERMODE_POWER), GetString(Resource.String.message_CONFIRM), null, is_cancelable: true);
                    return true;
                }
                else
                {
                    // Other modes, and any mode under a type other than "Set", store the parsed
                    // rate without checks, such as 0 from an empty field.
                    ConfigData.Instance.DeviceConfigs.InverterOperation.Type = (string)inverterModeSpinner.SelectedItem;
                    // Maps the displayed mode to its internal value by position, e.g. display
                    // entry 2 gives internal entry 2.
                    ConfigData.Instance.DeviceConfigs.InverterOperation.Mode = ListDataGenerator.Instance.GetInverterModeList_Set()[inverterModeOperSpinner.SelectedItemPosition];
                    ConfigData.Instance.DeviceConfigs.InverterOperation.PowerInWatts = powerRate;

                    var intentUserSetting = new Intent(this, typeof(SettingUserSettingActivity));
                    StartActivity(intentUserSetting);
                }
            }
            catch (Exception ex)
            {
                SeldeNex.App.Exceptions.ExceptionHandler.HandleException(new SeldeNex.App.Exceptions.ExceptionProperties { ThrownException = ex, ExceptionLocation = new SeldeNex.App.Exceptions.ExceptionLocation { Method = "OnBackButtonPressed", Class = "SettingScheduleSetupInverterMode", NameSpace = "LorviTix" } });
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.message_title_alert), GetString(Resource.String.message_FAIL_DATA_SAVE), GetString(Resource.String.message_CONFIRM), null, is_cancelable: true);
            }
            // Reached after a save or after a caught exception, and in both cases the base handler
            // runs.
            return base.OnBackButtonPressed();
        }
    }
}	
