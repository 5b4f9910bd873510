/*
 * Fills the grid detail screen's list of labeled parts: the grid status first, then one numbered
 * entry per phase.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using SeldeNex;

namespace LorviTix
{
    /// <summary>
    /// Grid details: the grid status, then each of its phases.
    /// </summary>
    [Activity(Label = "@string/status_grid", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StatusGridActivity : StatusDetailActivity
    {
        protected override void AddParts(SystemStatus status, List<KeyValuePair<string, object>> parts)
        {
            // The grid entry goes in unlabeled, and it goes in even when Grid is null.
            parts.Add(new KeyValuePair<string, object>(null, status.Grid));

            if (status.Grid?.Phases != null)
            {
                for (int i = 0; i < status.Grid.Phases.Count; i++)
                {
                    // Phases are numbered from one, so index 0 is formatted as phase 1.
                    parts.Add(new KeyValuePair<string, object>(string.Format(GetString(Resource.String.status_detail_phase), i + 1), status.Grid.Phases[i]));
                }
            }
        }
    }
}
