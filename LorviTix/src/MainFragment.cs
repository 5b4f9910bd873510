/*
 * Draws the status screen of an energy system: Wi-Fi and cloud indicators, a connection label, and
 * for each of backup load, battery, panel, grid and home load a line, an arrow and a kW label
 * around the inverter. OnResume calls Start, which resets every indicator, applies the current
 * status once and registers ApplyStatusToUI with HardwareStatusUISyncHandler so later syncs redraw
 * the screen. ApplyStatusToUI and UpdateAnime copy values out of
 * HardwareStatusHandler.WorkWithReadyStatus callbacks into locals, then post the view changes to
 * the main looper. Each navigation button stops the sync before opening its detail activity, and
 * OnPause stops it otherwise.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SeldeNex.App.AppData;
using SeldeNex.App.Exceptions;
using SeldeNex.App.Framework.Commons;
using SeldeNex.Enums;

namespace LorviTix
{
    /// <summary>
    /// The views are looked up through Activity.FindViewById, not through the view returned by
    /// OnCreateView. The fragment's layout must therefore already be part of the activity's
    /// hierarchy when OnStart first runs.
    /// </summary>
    public class MainFragment : Fragment
    {
        #region Control ID defines
        /// <summary>
        /// SetupAllViews fills these fields. Each power flow has a plain line and an active line,
        /// and UpdateAnime shows exactly one of the pair. Each arrow image marks one direction, and
        /// each TextView shows the flow's power in kW, or is blank at low power.
        /// </summary>
        private ImageView wifi_connected;
        private ImageView wifi_not_connected;
        private ImageView cloud_access;
        private ImageView no_cloud_access;
        private TextView label_power_backupload_inverter;
        private ImageView arrow_inverter_to_backupload;
        private ImageView line_backupload_to_inverter;
        private ImageView line_backupload_to_inverter_active;
        private TextView label_power_battery_inverter;
        private ImageView arrow_inverter_to_battery;
        private ImageView arrow_battery_to_inverter;
        private ImageView line_battery_to_inverter_active;
        private ImageView line_battery_to_inverter;
        private TextView label_power_panel_inverter;
        private ImageView arrow_panel_to_inverter;
        private ImageView line_panel_to_inverter;
        private ImageView line_panel_to_inverter_active;
        private ImageView arrow_grid_to_inverter;
        private ImageView arrow_inverter_to_grid;
        private ImageView arrow_inverter_to_homeload;
        private ImageView line_grid_to_inverter;
        private ImageView line_grid_to_inverter_active;
        private ImageView line_homeload_to_inverter;
        private ImageView line_homeload_to_inverter_active;
        private TextView label_power_grid_inverter;
        private TextView label_power_homeload_inverter;
        /// <summary>
        /// Bound to the layout id label_current_connection, not to an id matching the field's name.
        /// ApplyStatusToUI writes the connection type into it, with a colour for each case.
        /// </summary>
        private TextView label_current_syncing;
        #endregion

        #region API functions
        /// <summary>
        /// Clearing the flag each time a view is inflated makes the next OnStart look the views up
        /// again and attach click handlers to the new buttons. Passing false to Inflate returns the
        /// view without adding it to the container.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_bIsInitialized = false;

            return inflater.Inflate(Resource.Layout.custom_main_activity, container, false);
        }

        public override void OnStart()
        {
            base.OnStart();

            // Only the first start after inflation binds views and handlers. Later starts, such as
            // returning from a detail activity, skip this block, so each button keeps a single
            // handler instead of opening its activity once per added handler.
            if (!m_bIsInitialized)
            {
                m_bIsInitialized = true;
                // Views must be bound before the click handlers are attached and before OnResume
                // calls Start, because ResetAllAnimes dereferences every field directly.
                SetupAllViews();

                // Every button follows the same sequence: stop the UI sync, mark it as cancelled,
                // then open the matching detail activity. The flag is set because OnPause runs
                // when the new activity covers this one, and it must not stop the sync a second
                // time.
                Activity.FindViewById<ImageButton>(Resource.Id.button_urbanbyte).Click += (sender, e) => {
                    HardwareStatusUISyncHandler.StopSyncToUI();
                    m_bUIBGRefreshCancelled = true;
                    Intent intent = new Intent(Activity, typeof(StatusBatteryActivity));
                    StartActivity(intent);
                };

                Activity.FindViewById<ImageButton>(Resource.Id.button_solararray).Click += (sender, e) => {
                    HardwareStatusUISyncHandler.StopSyncToUI();
                    m_bUIBGRefreshCancelled = true;
                    Intent intent = new Intent(Activity, typeof(StatusSolarArrayActivity));
                    StartActivity(intent);
                };

                Activity.FindViewById<ImageButton>(Resource.Id.button_grid).Click += (sender, e) => {
                    HardwareStatusUISyncHandler.StopSyncToUI();
                    m_bUIBGRefreshCancelled = true;
                    Intent intent = new Intent(Activity, typeof(StatusGridActivity));
                    StartActivity(intent);
                };

                Activity.FindViewById<ImageButton>(Resource.Id.button_homeload).Click += (sender, e) => {
                    HardwareStatusUISyncHandler.StopSyncToUI();
                    m_bUIBGRefreshCancelled = true;
                    Intent intent = new Intent(Activity, typeof(StatusLoadActivity));
                    StartActivity(intent);
                };

                Activity.FindViewById<ImageButton>(Resource.Id.button_local_network).Click += (sender, e) => {
                    HardwareStatusUISyncHandler.StopSyncToUI();
                    m_bUIBGRefreshCancelled = true;
                    Intent intent = new Intent(Activity, typeof(StatusNetworkActivity));
                    StartActivity(intent);
                };

                Activity.FindViewById<ImageButton>(Resource.Id.button_cloud).Click += (sender, e) => {
                    HardwareStatusUISyncHandler.StopSyncToUI();
                    m_bUIBGRefreshCancelled = true;
                    Intent intent = new Intent(Activity, typeof(StatusCloudActivity));
                    StartActivity(intent);
                };

                Activity.FindViewById<ImageButton>(Resource.Id.button_hybrid).Click += (sender, e) => {
                    HardwareStatusUISyncHandler.StopSyncToUI();
                    m_bUIBGRefreshCancelled = true;
                    Intent intent = new Intent(Activity, typeof(StatusSmartHybridSystemActivity));
                    StartActivity(intent);
                };
            }
        }

        /// <summary>
        /// OnResume runs after OnStart, so the views are bound by the time Start touches them.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            // Records the status tab as the current tab index in the shared ConfigData singleton.
            ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.STATUS_TAB;
            // Asks for a device configuration sync. Start sets this flag again after the UI sync
            // has been registered.
            ConfigData.Instance.NeedToSyncDeviceConfig = true;
            // Resumes the handler's background status updates, which supply the data that
            // ApplyStatusToUI reads.
            HardwareStatusHandler.Instance.ContinueBackgroundUpdate();

            // Start redraws right away and registers the recurring refresh.
            Start();
        }

        public override void OnPause()
        {
            base.OnPause();

            // When a button handler has already stopped the sync, the flag is true and this second
            // stop is skipped. Otherwise, for example when the app goes to the background, the
            // sync is stopped here so ApplyStatusToUI is not called while the fragment is paused.
            if (!m_bUIBGRefreshCancelled)
                HardwareStatusUISyncHandler.StopSyncToUI();
        }
        #endregion

        #region Local functions
        /// <summary>
        /// The order matters here. ResetAllAnimes first clears indicators left over from before the
        /// pause. The direct ApplyStatusToUI call then fills the screen without waiting for the
        /// first sync, and registering the callback keeps it current afterwards. Clearing the
        /// cancelled flag lets the next OnPause stop the sync again.
        /// </summary>
        void Start()
        {
            ResetAllAnimes();
            ApplyStatusToUI();
            HardwareStatusUISyncHandler.StartSyncToUI(ApplyStatusToUI);

            m_bUIBGRefreshCancelled = false;
            ConfigData.Instance.NeedToSyncDeviceConfig = true;
        }

        /// <summary>
        /// Every view change is posted to the main looper, so this method, which is also the
        /// registered sync callback, does not have to run on the UI thread. The values are copied
        /// out of WorkWithReadyStatus callbacks. If a callback does not run, the locals keep their
        /// defaults.
        /// </summary>
        void ApplyStatusToUI()
        {
            // While ConfigData reports a firmware update, the method does nothing at all, and the
            // screen keeps its last drawn state.
            if (!ConfigData.Instance.IsUpdatingFirmware)
            {
                bool is_updating = false;
                HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                    try
                    {
                        // Any inverter update state other than None, TimedOut, TemporarilyInvalid,
                        // Busy or the end of an update (finished, failed, no file) counts as an
                        // update in progress. If reading the status throws, that is treated as no
                        // update.
                        is_updating = status.Inverter.updateStatus != SeldeNex.Enums.SystemStatusEnums.UpdateStatus.None
                            && status.Inverter.updateStatus != SeldeNex.Enums.SystemStatusEnums.UpdateStatus.TimedOut
                            && status.Inverter.updateStatus != SeldeNex.Enums.SystemStatusEnums.UpdateStatus.TemporarilyInvalid
                            && status.Inverter.updateStatus != SeldeNex.Enums.SystemStatusEnums.UpdateStatus.Busy
                            && status.Inverter.updateStatus != SeldeNex.Enums.SystemStatusEnums.UpdateStatus.UpdateFinished
                            && status.Inverter.updateStatus != SeldeNex.Enums.SystemStatusEnums.UpdateStatus.UpdateFailed
                            && status.Inverter.updateStatus != SeldeNex.Enums.SystemStatusEnums.UpdateStatus.UpdateFileNotExist;
                    }
                    catch
                    {
                        // Any exception from reading the status, for example a null Inverter,
                        // leaves the screen in normal drawing mode.
                        is_updating = false;
                    }
                });

                // When an inverter update is in progress, the firmware update flow starts and no
                // indicator is drawn on this pass.
                if (is_updating)
                {
                    // Need to start updating firmware
                    FirmwareUpdateHandler.StartFirmwareUpdate();
                    return;
                }

                // Each call reads its own snapshot of the status and posts its own runnable. The
                // main thread runs the runnables in posting order, so the connection label is set
                // after all the flow indicators.
                UpdateAnime(AnimeType.DRED);
                UpdateAnime(AnimeType.WIFI_ACCESS);
                UpdateAnime(AnimeType.CLOUD_ACCESS);

                UpdateAnime(AnimeType.BACKUP);
                UpdateAnime(AnimeType.BATTERY);
                UpdateAnime(AnimeType.GRID);
                UpdateAnime(AnimeType.HOMELOAD);
                UpdateAnime(AnimeType.PANEL);

                // Display connection type
                {
                    // The connection label is set on the main looper, like every other view change
                    // in this method.
                    new Handler(Looper.MainLooper).Post(() => {
                        try
                        {
                            // Disconnect shows the confirm message in white, and Invalid shows the
                            // invalid-connection text in red. Every other type shows the formatted
                            // connection text in green.
                            if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Disconnect)
                            {
                                label_current_syncing.Text = GetString(Resource.String.status_network_confirm_message);
                                label_current_syncing.SetTextColor(Android.Graphics.Color.White);
                            }
                            else if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Invalid)
                            {
                                label_current_syncing.Text = GetString(Resource.String.main_invalid_connection);
                                label_current_syncing.SetTextColor(Android.Graphics.Color.Red);
                            }
                            else
                            {
                                // BT fills main_connection with main_bt_connection, and Cloud
                                // fills it with main_cloud_connection. Any other type that reaches
                                // this branch, such as WIFI, gets main_wifi_connection.
                                label_current_syncing.Text = string.Format(GetString(Resource.String.main_connection)
                                    , ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.BT ? GetString(Resource.String.main_bt_connection)
                                    : ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Cloud ? GetString(Resource.String.main_cloud_connection) : GetString(Resource.String.main_wifi_connection));
                                label_current_syncing.SetTextColor(Android.Graphics.Color.Green);
                            }
                        }
                        catch (Exception e)
                        {
                            // The exception is passed to ExceptionHandler with this method's
                            // location, so a failed label update does not throw out of the posted
                            // runnable.
                            ExceptionHandler.HandleException(new ExceptionProperties() { ThrownException = e, ExceptionLocation = new ExceptionLocation() { Method = "ApplyStatusToUI", Class = "MainFragment", NameSpace = "LorviTix" } });
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Update anime based on the given type
        /// </summary>
        /// <param name="type">AnimeType to be updated</param>
        void UpdateAnime(AnimeType type)
        {
            // Each case follows the same two steps. It first copies values into locals through a
            // WorkWithReadyStatus callback, then posts a runnable that captures those locals and
            // updates the views. A type without a case leaves the screen unchanged.
            switch (type)
            {
                case AnimeType.BACKUP:
                {
                    // Both values default to 0, so a missing status or an exception in the
                    // callback draws the idle state: blank label, no arrow and the plain line.
                    float voltage = 0, power = 0;
                    HardwareStatusHandler.Instance.WorkWithReadyStatus((status) =>
                    {
                        try
                        {
                            voltage = (float)status.BackupLoad.V;
                            // The watt value is converted to kW, with the sign dropped. For
                            // example, P = -2345 becomes 2.345, which shows as "2.3 kW" with the
                            // arrow toward the backup load.
                            power = Math.Abs((float)status.BackupLoad.P / 1000);
                        }
                        catch (Exception e)
                        {
                            ExceptionProperties ex = new ExceptionProperties() { ThrownException = e };
                            ex.ExceptionLocation = new ExceptionLocation() { Method = "UpdateAnime", Class = "MainActivity", NameSpace = "LorviTix" };
                        }
                    });

                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // Power text
                        if (power > 0.1f)
                        {
                            label_power_backupload_inverter.Text = String.Format("{0} kW", power.ToString("0.0"));
                            arrow_inverter_to_backupload.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            label_power_backupload_inverter.Text = string.Empty;
                            arrow_inverter_to_backupload.Visibility = ViewStates.Invisible;
                        }

                        // Line animation
                        if (voltage != 0)
                        {
                            line_backupload_to_inverter.Visibility = ViewStates.Invisible;
                            line_backupload_to_inverter_active.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            line_backupload_to_inverter.Visibility = ViewStates.Visible;
                            line_backupload_to_inverter_active.Visibility = ViewStates.Invisible;
                        }
                    });
                }
                break;

                case AnimeType.BATTERY:
                {
                    float power = 0, voltage = 0;
                    // The status defaults to Idle, which is not Charging, so it selects the
                    // battery-to-inverter arrow whenever the power alone is above the threshold.
                    SystemStatusEnums.BatteryStatusValue batt_status = SystemStatusEnums.BatteryStatusValue.Idle;
                    HardwareStatusHandler.Instance.WorkWithReadyStatus((status) =>
                    {
                        try
                        {
                        // A status with no Battery entry falls back to the battery measurements
                        // reported by the inverter. Both sources supply power, voltage and
                        // charging status.
                        if (status.Battery != null)
                        {
                        power = Math.Abs((float)status.Battery.P / 1000f);
                        voltage = (float)status.Battery.V;
                        batt_status = status.Battery.Status;
                        }
                        else
                        {
                        power = Math.Abs((float)status.Inverter.BatteryMeasurements.P / 1000f);
                        voltage = (float)status.Inverter.BatteryMeasurements.V;
                        batt_status = status.Inverter.BatteryMeasurements.Status;
                        }
                        }
                        catch (Exception e)
                        {
                            ExceptionProperties ex = new ExceptionProperties() { ThrownException = e };
                            ex.ExceptionLocation = new ExceptionLocation() { Method = "UpdateAnime", Class = "MainActivity", NameSpace = "LorviTix" };
                        }
                    });

                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // Power text
                        if (power > 0.1f)
                        {
                            label_power_battery_inverter.Text = String.Format("{0} kW", power.ToString("0.0"));

                            // Only Charging points the arrow into the battery. Every other status,
                            // Idle included, points it toward the inverter whenever the power
                            // exceeds 0.1 kW.
                            if (batt_status == SystemStatusEnums.BatteryStatusValue.Charging)
                            {
                                arrow_inverter_to_battery.Visibility = ViewStates.Visible;
                                arrow_battery_to_inverter.Visibility = ViewStates.Invisible;
                            }
                            else
                            {
                                arrow_inverter_to_battery.Visibility = ViewStates.Invisible;
                                arrow_battery_to_inverter.Visibility = ViewStates.Visible;
                            }
                        }
                        else
                        {
                            label_power_battery_inverter.Text = string.Empty;
                            arrow_inverter_to_battery.Visibility = ViewStates.Invisible;
                            arrow_battery_to_inverter.Visibility = ViewStates.Invisible;
                        }

                        // Line animation
                        if (voltage != 0)
                        {
                            line_battery_to_inverter.Visibility = ViewStates.Invisible;
                            line_battery_to_inverter_active.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            line_battery_to_inverter.Visibility = ViewStates.Visible;
                            line_battery_to_inverter_active.Visibility = ViewStates.Invisible;
                        }
                    });
                }
                break;

                case AnimeType.CLOUD_ACCESS:
                {
                    // Over Bluetooth, the cloud icon reflects what the device reports. The cloud
                    // counts as reachable only when the IoT hub is accessible and the device also
                    // has LAN or Wi-Fi access.
                    if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.BT)
                    {
                        bool is_iot_working = false;
                        HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                            is_iot_working = status.ConnectionStatus.IsIOTHubAccessable
                                && (status.ConnectionStatus.IsLANAccessable || status.ConnectionStatus.IsWIFIAccessable);
                        });

                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            cloud_access.Visibility = is_iot_working ? ViewStates.Visible : ViewStates.Invisible;
                            no_cloud_access.Visibility = is_iot_working ? ViewStates.Invisible : ViewStates.Visible;
                        });
                    }
                    else if(ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.WIFI || ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Cloud)
                    {
                        DateTime updated_time = DateTime.MinValue;
                        HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                            updated_time = status.Date;
                        });

                        // Cloud link over Wi-Fi counts as live only while the status timestamp is
                        // newer than the detection window. The subtraction uses UtcNow, so the
                        // status date is expected in UTC. If no ready status arrives, updated_time
                        // keeps the MinValue default, so the link is shown as not live.
                        bool still_connected = (DateTime.UtcNow - updated_time).TotalMinutes < HardwareStatusHandler.s_float_cloud_connection_detection_time;

                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            cloud_access.Visibility = still_connected ? ViewStates.Visible : ViewStates.Invisible;
                            no_cloud_access.Visibility = still_connected ? ViewStates.Invisible : ViewStates.Visible;
                        });
                    }
                    else
                    {
                        // For any other connection type, including Disconnect and Invalid, the
                        // cloud is always shown as unreachable.
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            cloud_access.Visibility = ViewStates.Invisible;
                            no_cloud_access.Visibility = ViewStates.Visible;
                        });
                    }
                }
                break;

                case AnimeType.WIFI_ACCESS:
                {
                    // Over Bluetooth, the Wi-Fi icon shows whether the device reports LAN or Wi-Fi
                    // access. Either one is enough.
                    if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.BT)
                    {
                        bool is_wifi_working = false;
                        HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                            is_wifi_working = status.ConnectionStatus.IsLANAccessable || status.ConnectionStatus.IsWIFIAccessable;
                        });

                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            wifi_connected.Visibility = is_wifi_working ? ViewStates.Visible : ViewStates.Invisible;
                            wifi_not_connected.Visibility = is_wifi_working ? ViewStates.Invisible : ViewStates.Visible;
                        });
                    }
                    else if (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.WIFI)
                    {
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            wifi_connected.Visibility = ViewStates.Visible;
                            wifi_not_connected.Visibility = ViewStates.Invisible;
                        });
                    }
                    else
                    {
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            wifi_connected.Visibility = ViewStates.Invisible;
                            wifi_not_connected.Visibility = ViewStates.Visible;
                        });
                    }

                    break;
                }

                case AnimeType.GRID:
                {
                    float v = 0, p = 0;
                    // The grid status starts as None, so unless the callback assigns Export or
                    // Import, no direction arrow is drawn even when power is shown.
                    SeldeNex.Enums.SystemStatusEnums.GridStatusValue sta = SystemStatusEnums.GridStatusValue.None;
                    // Here the try wraps the WorkWithReadyStatus call rather than the callback
                    // body. The three values are assigned in order, so a failure part way through
                    // can leave v set while p and sta keep their defaults.
                    try
                    {
                        HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                            v = (float)status.Grid.V;
                            p = Math.Abs((float)status.Grid.P / 1000);
                            sta = status.Grid.Status;
                        });
                    }
                    catch (Exception e)
                    {
                        ExceptionProperties ex = new ExceptionProperties() { ThrownException = e };
                        ex.ExceptionLocation = new ExceptionLocation() { Method = "UpdateAnime", Class = "MainActivity", NameSpace = "LorviTix" };
                    }

				    // This runnable first restores the no-grid state, then turns on only what the
				    // values justify. Each pass therefore starts clean instead of depending on
				    // what the previous pass drew.
				    new Handler(Looper.MainLooper).Post(() => {
                        // Default "No grid" state
                        line_grid_to_inverter.Visibility = ViewStates.Visible;
                        line_grid_to_inverter_active.Visibility = ViewStates.Invisible;
                        arrow_grid_to_inverter.Visibility = ViewStates.Invisible;
                        arrow_inverter_to_grid.Visibility = ViewStates.Invisible;
                        label_power_grid_inverter.Text = string.Empty;

                        // Check we have a connection
                        if (v != 0)
                        {
                            line_grid_to_inverter.Visibility = ViewStates.Invisible;
                            line_grid_to_inverter_active.Visibility = ViewStates.Visible;

                            // determine flow direction using power
                            if (p > 0.1)
                            {
                                label_power_grid_inverter.Text = String.Format("{0} kW", p.ToString("0.0"));

                                // Export points the arrow toward the grid and Import points it
                                // toward the inverter. Any other status still shows the kW label,
                                // but with neither arrow.
                                if (sta == SystemStatusEnums.GridStatusValue.Export)
                                    arrow_inverter_to_grid.Visibility = ViewStates.Visible;
                                else if (sta == SystemStatusEnums.GridStatusValue.Import)
                                    arrow_grid_to_inverter.Visibility = ViewStates.Visible;
                            }
                        }
				    });
                }
                break;

                case AnimeType.HOMELOAD:
                {
                    float power = 0, voltage = 0;
                    HardwareStatusHandler.Instance.WorkWithReadyStatus((status) =>
                    {
                        try
                        {
                            // The AC load power is taken as an absolute value in kW, so it is
                            // shown the same way whatever its sign.
                            power = Math.Abs((float)status.ACLoad.P / 1000);
                            voltage = (float)status.ACLoad.V;
                        }
                        catch (Exception e)
                        {
                            ExceptionProperties ex = new ExceptionProperties() { ThrownException = e };
                            ex.ExceptionLocation = new ExceptionLocation() { Method = "UpdateAnime", Class = "MainActivity", NameSpace = "LorviTix" };
                        }
                    });

                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // Power text
                        if (power > 0.1f)
                        {
                            label_power_homeload_inverter.Text = String.Format("{0} kW", power.ToString("0.0"));
                            arrow_inverter_to_homeload.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            label_power_homeload_inverter.Text = string.Empty;
                            arrow_inverter_to_homeload.Visibility = ViewStates.Invisible;
                        }

                        // Line animation
                        if (voltage != 0)
                        {
                            line_homeload_to_inverter.Visibility = ViewStates.Invisible;
                            line_homeload_to_inverter_active.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            line_homeload_to_inverter.Visibility = ViewStates.Visible;
                            line_homeload_to_inverter_active.Visibility = ViewStates.Invisible;
                        }
                    });
                }
                break;

                case AnimeType.PANEL:
                {
                    float voltage = 0, power = 0;
                    HardwareStatusHandler.Instance.WorkWithReadyStatus((status) =>
                    {
                        try
                        {
                            // The panel voltage is the sum over the PV strings, however many there are.
                            voltage = (float)status.PV.PVs.Sum(pv => pv.V);
                            // Unlike the other flows, panel power is not passed through Math.Abs.
                            // A negative reading, such as -300 W, stays below 0.1 and leaves the
                            // label blank with no arrow.
                            power = (float)status.PV.P / 1000f;
                        }
                        catch (Exception e)
                        {
                            ExceptionProperties ex = new ExceptionProperties() { ThrownException = e };
                            ex.ExceptionLocation = new ExceptionLocation() { Method = "UpdateAnime", Class = "MainActivity", NameSpace = "LorviTix" };
                        }
                    });

                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // Power text
                        if (power > 0.1f)
                        {
                            label_power_panel_inverter.Text = String.Format("{0} kW", power.ToString("0.0"));
                            arrow_panel_to_inverter.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            label_power_panel_inverter.Text = string.Empty;
                            arrow_panel_to_inverter.Visibility = ViewStates.Invisible;
                        }

                        // Line animation
                        if (voltage != 0)
                        {
                            line_panel_to_inverter.Visibility = ViewStates.Invisible;
                            line_panel_to_inverter_active.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            line_panel_to_inverter.Visibility = ViewStates.Visible;
                            line_panel_to_inverter_active.Visibility = ViewStates.Invisible;
                        }
                    });
                }
                break;
            }
        }

        /// <summary>
        /// Sets every indicator to its idle state directly, not through the main looper. It must
        /// therefore run on the UI thread, as it does when called from Start during OnResume.
        /// </summary>
        void ResetAllAnimes()
        {
            // Reset arrows
            arrow_battery_to_inverter.Visibility = ViewStates.Invisible;
            arrow_grid_to_inverter.Visibility = ViewStates.Invisible;
            arrow_inverter_to_backupload.Visibility = ViewStates.Invisible;
            arrow_inverter_to_battery.Visibility = ViewStates.Invisible;
            arrow_inverter_to_grid.Visibility = ViewStates.Invisible;
            arrow_inverter_to_homeload.Visibility = ViewStates.Invisible;
            arrow_panel_to_inverter.Visibility = ViewStates.Invisible;

            // Reset lines
            line_backupload_to_inverter.Visibility = ViewStates.Visible;
            line_backupload_to_inverter_active.Visibility = ViewStates.Invisible;
            line_battery_to_inverter.Visibility = ViewStates.Visible;
            line_battery_to_inverter_active.Visibility = ViewStates.Invisible;
            line_grid_to_inverter.Visibility = ViewStates.Visible;
            line_grid_to_inverter_active.Visibility = ViewStates.Invisible;
            line_homeload_to_inverter.Visibility = ViewStates.Visible;
            line_homeload_to_inverter_active.Visibility = ViewStates.Invisible;
            line_panel_to_inverter.Visibility = ViewStates.Visible;
            line_panel_to_inverter_active.Visibility = ViewStates.Invisible;

            // Reset Labels
            label_power_backupload_inverter.Text = string.Empty;
            label_power_battery_inverter.Text = string.Empty;
            label_power_grid_inverter.Text = string.Empty;
            label_power_homeload_inverter.Text = string.Empty;
            label_power_panel_inverter.Text = string.Empty;

            // WIFI and Cloud controls
            wifi_connected.Visibility = ViewStates.Invisible;
            wifi_not_connected.Visibility = ViewStates.Visible;
            cloud_access.Visibility = ViewStates.Invisible;
            no_cloud_access.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Binds every field from the activity's hierarchy and then rescales the status layout. It
        /// runs once per inflated view, guarded by m_bIsInitialized in OnStart.
        /// </summary>
        void SetupAllViews()
        {
            wifi_connected = Activity.FindViewById<ImageView>(Resource.Id.wifi_connected);
            wifi_not_connected = Activity.FindViewById<ImageView>(Resource.Id.wifi_not_connected);
            cloud_access = Activity.FindViewById<ImageView>(Resource.Id.cloud_access);
            no_cloud_access = Activity.FindViewById<ImageView>(Resource.Id.no_cloud_access);
            label_power_backupload_inverter = Activity.FindViewById<TextView>(Resource.Id.label_power_backupload_inverter);
            arrow_inverter_to_backupload = Activity.FindViewById<ImageView>(Resource.Id.arrow_inverter_to_backupload);
            line_backupload_to_inverter = Activity.FindViewById<ImageView>(Resource.Id.line_backupload_to_inverter);
            line_backupload_to_inverter_active = Activity.FindViewById<ImageView>(Resource.Id.line_backupload_to_inverter_active);
            label_power_battery_inverter = Activity.FindViewById<TextView>(Resource.Id.label_power_battery_inverter);
            arrow_inverter_to_battery = Activity.FindViewById<ImageView>(Resource.Id.arrow_inverter_to_battery);
            arrow_battery_to_inverter = Activity.FindViewById<ImageView>(Resource.Id.arrow_battery_to_inverter);
            line_battery_to_inverter_active = Activity.FindViewById<ImageView>(Resource.Id.line_battery_to_inverter_active);
            line_battery_to_inverter = Activity.FindViewById<ImageView>(Resource.Id.line_battery_to_inverter);
            label_power_panel_inverter = Activity.FindViewById<TextView>(Resource.Id.label_power_panel_inverter);
            arrow_panel_to_inverter = Activity.FindViewById<ImageView>(Resource.Id.arrow_panel_to_inverter);
            line_panel_to_inverter = Activity.FindViewById<ImageView>(Resource.Id.line_panel_to_inverter);
            line_panel_to_inverter_active = Activity.FindViewById<ImageView>(Resource.Id.line_panel_to_inverter_active);
            arrow_grid_to_inverter = Activity.FindViewById<ImageView>(Resource.Id.arrow_grid_to_inverter);
            arrow_inverter_to_grid = Activity.FindViewById<ImageView>(Resource.Id.arrow_inverter_to_grid);
            arrow_inverter_to_homeload = Activity.FindViewById<ImageView>(Resource.Id.arrow_inverter_to_homeload);
            line_grid_to_inverter = Activity.FindViewById<ImageView>(Resource.Id.line_grid_to_inverter);
            line_grid_to_inverter_active = Activity.FindViewById<ImageView>(Resource.Id.line_grid_to_inverter_active);
            line_homeload_to_inverter = Activity.FindViewById<ImageView>(Resource.Id.line_homeload_to_inverter);
            line_homeload_to_inverter_active = Activity.FindViewById<ImageView>(Resource.Id.line_homeload_to_inverter_active);
            label_power_grid_inverter = Activity.FindViewById<TextView>(Resource.Id.label_power_grid_inverter);
            label_power_homeload_inverter = Activity.FindViewById<TextView>(Resource.Id.label_power_homeload_inverter);
            label_current_syncing = Activity.FindViewById<TextView>(Resource.Id.label_current_connection);

            // Scaling runs once, right after binding, because each run multiplies the layout
            // values stored for each control.
            ScaleAllControls();
        }

        /// <summary>
        /// The scale factor is chosen from the screen density. Density 1.0 or below keeps 1. At 1.5
        /// the factor is 1.25/1.5 ≈ 0.83, at 3.0 it is 2/3 ≈ 0.67, and at 4.0 it is 2.25/4 ≈ 0.56.
        /// </summary>
        void ScaleAllControls()
        {
            // Setup displaymetrics to determine if the device is lower resolution
            // If yes, make all controls smaller
            DisplayMetrics displayMetrics = Resources.DisplayMetrics;
            // This starting value is kept only when the density exceeds 6.0. For example, a
            // density of 8 gives 2/8 = 0.25.
            float scale = 2f / displayMetrics.Density;
            if (displayMetrics.Density <= 1.0f)
                scale = 1f;
            else if (displayMetrics.Density <= 2.0f)
                scale = 1.25f / displayMetrics.Density;
            else if (displayMetrics.Density <= 3.0f)
                scale = 2f / displayMetrics.Density;
            else if (displayMetrics.Density <= 4.0f)
                scale = 2.25f / displayMetrics.Density;
            else if (displayMetrics.Density <= 6.0f)
                scale = 2.5f / displayMetrics.Density;

            // Only direct children of view_status_indicator are scaled. Views nested inside those
            // children keep their layout sizes.
            var main_layout = Activity.FindViewById<RelativeLayout>(Resource.Id.view_status_indicator);
            for (int i = 0; i < main_layout.ChildCount; ++i)
            {
                View child_view = main_layout.GetChildAt(i);
                ScaleControl(child_view, scale);
            }
        }

        /// <summary>
        /// Multiplies a view's width, height and margins, and sets the text size of TextViews, by
        /// the given factor. The new values are written into the existing LayoutParams object.
        /// </summary>
        void ScaleControl(View to_scale, float scale)
        {
            Android.Views.ViewGroup.LayoutParams lp = to_scale.LayoutParameters;
            // Not every LayoutParams carries margins, so the margin steps run only when the cast
            // succeeds. Otherwise only the size is scaled.
            ViewGroup.MarginLayoutParams mlp = lp as ViewGroup.MarginLayoutParams;

            Frameworks.ScaleInformation temp_info = new Frameworks.ScaleInformation()
            {
                Width = lp.Width,
                Height = lp.Height
            };

            if (mlp != null)
            {
                temp_info.MarginLeft = mlp.LeftMargin;
                temp_info.MarginRight = mlp.RightMargin;

                temp_info.MarginTop = mlp.TopMargin;
                temp_info.MarginBottom = mlp.BottomMargin;
            }
            // temp_info is passed by reference, so MainFragmentScaleHolder can replace its values
            // for this view id. The values scaled below are whatever the holder leaves in
            // temp_info, not necessarily those just read.
            Frameworks.MainFragmentScaleHolder.Instance.UpdateScaleInfo(to_scale.Id, ref temp_info);

            // Positive sizes are scaled and truncated. For example, 100 px at scale 0.83 becomes
            // 83. Zero and negative values, which include MatchParent (-1) and WrapContent (-2),
            // are kept as they are.
            lp.Width = temp_info.Width > 0 ? (int)(temp_info.Width * scale) : temp_info.Width;
            lp.Height = temp_info.Height > 0 ? (int)(temp_info.Height * scale) : temp_info.Height;
            if (mlp != null)
            {
                // Margins are scaled and truncated toward zero whatever their sign. For example,
                // 10 at 0.83 becomes 8, and -10 becomes -8.
                mlp.LeftMargin = (int)(temp_info.MarginLeft * scale);
                mlp.RightMargin = (int)(temp_info.MarginRight * scale);

                mlp.TopMargin = (int)(temp_info.MarginTop * scale);
                mlp.BottomMargin = (int)(temp_info.MarginBottom * scale);
            }

            if (to_scale is TextView)
            {
                var text_view = (TextView)to_scale;
                // Text size always starts from a fixed 18 dip, not from the view's own size. At
                // scale 0.83 every TextView gets about 15 dip.
                var original_size = 18f;
                float new_size = original_size * scale;
                text_view.SetTextSize(Android.Util.ComplexUnitType.Dip, new_size);
            }
        }
        #endregion

        #region Member variables
        /// <summary>
        /// Set to true when a button handler has already stopped the UI sync. OnPause reads it to
        /// skip a second stop, and Start clears it.
        /// </summary>
        bool m_bUIBGRefreshCancelled = false;
        /// <summary>
        /// Cleared in OnCreateView and set in the first OnStart. It guards view binding, scaling
        /// and click handler registration so they run once per inflated view.
        /// </summary>
        bool m_bIsInitialized = false;

        /// <summary>
        /// The values are set explicitly rather than by declaration order, so DRED is 7 even though
        /// it is declared first.
        /// </summary>
        public enum AnimeType
        {
            DRED = 7,
            WIFI_ACCESS = 0,
            CLOUD_ACCESS = 1,
            GRID = 2,
            PANEL = 3,
            BACKUP = 4,
            BATTERY = 5,
            HOMELOAD = 6
        }
        #endregion
    }
}
