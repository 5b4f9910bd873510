/*
 * Fills the hybrid system detail screen with two labeled parts, the inverter and then the
 * controller board status.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using SeldeNex;

namespace LorviTix
{
    /// <summary>
    /// Hybrid system details: the inverter, then the controller (communication board).
    /// </summary>
    [Activity(Label = "@string/status_hybrid_system", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StatusSmartHybridSystemActivity : StatusDetailActivity
    {
        protected override void AddParts(SystemStatus status, List<KeyValuePair<string, object>> parts)
        {
            // The inverter's label reuses the installer settings' inverter title string, and
            // neither value is checked for null here.
            parts.Add(new KeyValuePair<string, object>(GetString(Resource.String.installer_setting_inverter_title), status.Inverter));
            parts.Add(new KeyValuePair<string, object>(GetString(Resource.String.status_detail_controller), status.OuijaBoard));
        }
    }
}
