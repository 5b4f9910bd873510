using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Widget;
using SeldeNex;
using SeldeNex.App;
using SeldeNex.App.Framework.Commons;
using SeldeNex.CustomAttributes;

namespace LorviTix
{
    /// <summary>
    /// Base of the status detail screens. Each subclass picks the parts of the current status to
    /// show; every part is listed as rows of label, value and unit, taken from the Display and
    /// SystemStatus attributes of its properties. The rows are redrawn on each UI sync tick while
    /// the screen is shown.
    /// </summary>
    public abstract class StatusDetailActivity : ActivityWithBackButton
    {
        private LinearLayout m_list;
        private bool m_bSyncStopped = true;

        /// <summary>
        /// Adds the parts of the status this screen shows, each with a heading (null for none).
        /// </summary>
        protected abstract void AddParts(SystemStatus status, List<KeyValuePair<string, object>> parts);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.status_detail);
            m_list = FindViewById<LinearLayout>(Resource.Id.status_detail_list);
        }

        protected override void OnResume()
        {
            base.OnResume();

            ApplyStatusToUI();
            HardwareStatusUISyncHandler.StartSyncToUI(ApplyStatusToUI);
            m_bSyncStopped = false;
        }

        protected override void OnPause()
        {
            base.OnPause();

            StopSync();
        }

        protected override bool OnBackButtonPressed()
        {
            // Stopped before the main screen starts its own sync, so this does not cancel that one.
            StopSync();

            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            return base.OnBackButtonPressed();
        }

        private void StopSync()
        {
            if (!m_bSyncStopped)
            {
                m_bSyncStopped = true;
                HardwareStatusUISyncHandler.StopSyncToUI();
            }
        }

        /// <summary>
        /// May run off the main thread (sync tick); the views are changed on the main looper.
        /// </summary>
        private void ApplyStatusToUI()
        {
            List<string[]> rows = new List<string[]>();
            HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                try
                {
                    List<KeyValuePair<string, object>> parts = new List<KeyValuePair<string, object>>();
                    AddParts(status, parts);
                    foreach (KeyValuePair<string, object> part in parts)
                    {
                        if (part.Value == null)
                            continue;
                        if (part.Key != null)
                            rows.Add(new string[] { part.Key });
                        AddRows(part.Value, rows);
                    }
                }
                catch (Exception e)
                {
                    LowLevelExceptionHandler.HandleException(e, "ApplyStatusToUI", "StatusDetailActivity", "LorviTix");
                }
            });

            new Handler(Looper.MainLooper).Post(() => {
                m_list.RemoveAllViews();
                if (rows.Count == 0)
                {
                    m_list.AddView(new TextView(this) { Text = GetString(Resource.String.messagedialog_inst_sys_no_state_message) });
                    return;
                }

                foreach (string[] row in rows)
                {
                    if (row.Length == 1)
                    {
                        TextView heading = new TextView(this) { Text = row[0] };
                        heading.SetPadding(0, 16, 0, 0);
                        m_list.AddView(heading);
                        continue;
                    }

                    LinearLayout line = new LinearLayout(this) { Orientation = Orientation.Horizontal };
                    line.AddView(new TextView(this) { Text = row[0] });
                    TextView value = new TextView(this) { Text = row[1] };
                    value.SetPadding(24, 0, 8, 0);
                    line.AddView(value);
                    line.AddView(new TextView(this) { Text = row[2] });
                    m_list.AddView(line);
                }
            });
        }

        /// <summary>
        /// One row per shown value of obj: properties with a Display name and a plain value; lists
        /// and nested objects are left to the subclass, and values with Visibility NONE are skipped.
        /// </summary>
        private void AddRows(object obj, List<string[]> rows)
        {
            foreach (PropertyInfo property in obj.GetType().GetProperties())
            {
                DisplayAttribute display = property.GetCustomAttribute<DisplayAttribute>();
                SystemStatusAttribute info = property.GetCustomAttribute<SystemStatusAttribute>();
                if (display == null || (info != null && info.Visibility == Visibilities.NONE))
                    continue;

                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (!type.IsPrimitive && !type.IsEnum && type != typeof(string) && type != typeof(DateTime))
                    continue;

                rows.Add(new string[] { display.Name, FormatValue(property.GetValue(obj)), info?.Units ?? string.Empty });
            }
        }

        private string FormatValue(object value)
        {
            if (value == null)
                return "-";
            if (value is bool)
                return GetString((bool)value ? Resource.String.yes : Resource.String.text_btn_no);
            if (value is double)
                return ((double)value).ToString("0.##");
            if (value is Enum)
            {
                FieldInfo field = value.GetType().GetField(value.ToString());
                SeldeNex.Enums.DescriptionAttribute description = field?.GetCustomAttribute<SeldeNex.Enums.DescriptionAttribute>();
                if (description != null)
                    return description.Description;
                System.ComponentModel.DescriptionAttribute cm_description = field?.GetCustomAttribute<System.ComponentModel.DescriptionAttribute>();
                if (cm_description != null)
                    return cm_description.Description;
            }
            return value.ToString();
        }
    }
}
