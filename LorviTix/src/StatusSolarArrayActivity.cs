/*
 * Fills the solar detail screen's list: the unlabeled PV totals, then one numbered entry per PV
 * array.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using SeldeNex;

namespace LorviTix
{
    /// <summary>
    /// Solar details: the totals over all arrays, then each array (PV string).
    /// </summary>
    [Activity(Label = "@string/status_solar_array", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StatusSolarArrayActivity : StatusDetailActivity
    {
        protected override void AddParts(SystemStatus status, List<KeyValuePair<string, object>> parts)
        {
            parts.Add(new KeyValuePair<string, object>(null, status.PV));

            // When PV or its array list is null, only the totals entry is added.
            if (status.PV?.PVs != null)
            {
                for (int i = 0; i < status.PV.PVs.Count; i++)
                {
                    // Arrays are counted from one, so index 0 appears as array 1.
                    parts.Add(new KeyValuePair<string, object>(string.Format(GetString(Resource.String.status_detail_pv_array), i + 1), status.PV.PVs[i]));
                }
            }
        }
    }
}
