using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using SeldeNex;

namespace LorviTix
{
    /// <summary>
    /// Battery details: the battery record, or the inverter's battery measurements when there is
    /// none (as the main screen reads it), then each battery unit.
    /// </summary>
    [Activity(Label = "@string/installer_setting_battery_details_title", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StatusBatteryActivity : StatusDetailActivity
    {
        protected override void AddParts(SystemStatus status, List<KeyValuePair<string, object>> parts)
        {
            BatteryStatus battery = status.Battery ?? status.Inverter?.BatteryMeasurements;
            parts.Add(new KeyValuePair<string, object>(null, battery));

            if (battery?.Batteries != null)
            {
                for (int i = 0; i < battery.Batteries.Count; i++)
                {
                    parts.Add(new KeyValuePair<string, object>(string.Format(GetString(Resource.String.status_detail_battery_unit), i + 1), battery.Batteries[i]));
                }
            }
        }
    }
}
