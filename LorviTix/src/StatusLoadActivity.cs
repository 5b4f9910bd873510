/*
 * Fills the load detail screen's list of labeled parts: the AC load, its numbered phases, then the
 * backup load.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using SeldeNex;

namespace LorviTix
{
    /// <summary>
    /// Load details: the household (AC) load with its phases, then the backup load.
    /// </summary>
    [Activity(Label = "@string/status_load", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StatusLoadActivity : StatusDetailActivity
    {
        protected override void AddParts(SystemStatus status, List<KeyValuePair<string, object>> parts)
        {
            parts.Add(new KeyValuePair<string, object>(GetString(Resource.String.status_load), status.ACLoad));

            // A null ACLoad or phase list skips only the phases; both load entries are still
            // added.
            if (status.ACLoad?.Phases != null)
            {
                for (int i = 0; i < status.ACLoad.Phases.Count; i++)
                {
                    // Phases are numbered from one, so the third phase (index 2) reads as phase 3.
                    parts.Add(new KeyValuePair<string, object>(string.Format(GetString(Resource.String.status_detail_phase), i + 1), status.ACLoad.Phases[i]));
                }
            }

            parts.Add(new KeyValuePair<string, object>(GetString(Resource.String.status_detail_backup_load), status.BackupLoad));
        }
    }
}
