/*
 * Polls the system status on a background loop every 5 seconds and keeps it in a double buffer
 * that callers read through WorkWithReadyStatus. Each tick first asks the device over a socket
 * when ConfigData allows direct connection. Only if that is not allowed or fails does it fall back
 * to the web API, which is queried every 12th tick while data flows and every tick while it keeps
 * failing. Shared flags, each behind its own lock, let outside code pause and resume the loop and
 * switch cloud polling on or off. Results and state changes go out through replaceable callbacks,
 * each wrapped so a throwing subscriber is logged and does not stop the loop.
 */
#region Packages

using System;
using System.Threading.Tasks;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Network;
using SeldeNex.SocketConnections;
using static SeldeNex.App.Framework.Network.NetworkConnect;

#endregion

namespace SeldeNex.App.Framework.Commons
{
    /// <summary>
    /// will ask for system stat update every 5 sec, from the direct connection when it is allowed and available,
    /// otherwise from the cloud. when there are call of function <see cref="DisableCloud"/>, the cloud will not be
    /// asked from the next update cycle.
    /// </summary>
    public class HardwareStatusHandler
    {
        #region Init Stuff

        private static HardwareStatusHandler _instance;

        // providing double buffers for updating the system status
        private DoubleBufferHandler<SystemStatus> m_dbhHSBufferHandler;

        /// <summary>
        /// Tick length in milliseconds, used as the Task.Delay at the end of every loop pass.
        /// </summary>
        private const int const_int_tick_time = 5000;
        /// <summary>
        /// Cloud polling period in ticks: with a 5000 ms tick, a cloud query that keeps succeeding
        /// is repeated every 12 ticks, about 60 s.
        /// </summary>
        private const int const_int_cloud_tick_rounds = 12;

        // this will be the invalid version of the firmware
        private const string const_string_invalid_firmware_version = "Invalid";

        /// <summary>
        /// Created on first access through the private constructor, so the callbacks and the buffer
        /// are set up before any caller can reach them.
        /// </summary>
        public static HardwareStatusHandler Instance
        {
            get
            {
                if ( _instance == null )
                {
                    _instance = new HardwareStatusHandler();
                }

                return _instance;
            }
        }

        // thread safe version
        private bool ISBGUpdateIsRunning
        {
            get
            {
                lock ( is_running_lock )
                {
                    return _bGUpdateIsRunning;
                }
            }
            set
            {
                lock ( is_running_lock )
                {
                    _bGUpdateIsRunning = value;
                }
            }
        }
        
        // thread safe version
        private bool IsCloudDataReady
        {
            get
            {
                lock ( cloud_ready_lock )
                {
                    return _cloud_data_ready;
                }
            }
            set
            {
                lock ( cloud_ready_lock )
                {
                    _cloud_data_ready = value;
                    IsCloudDataDirty = true;
                }
            }
        }

        // thread safe version
        private bool IsCloudDataDirty
        {
            get
            {
                lock ( cloud_dirty_lock )
                {
                    return _cloud_data_dirty;
                }
            }
            set
            {
                lock ( cloud_dirty_lock )
                {
                    _cloud_data_dirty = value;
                }
            }
        }

        /// <summary>
        /// Each flag has its own lock object. The IsCloudDataReady setter takes cloud_dirty_lock
        /// while holding cloud_ready_lock, so any new code that takes both must take them in that
        /// order.
        /// </summary>
        private object is_running_lock = new object();
        private object cloud_ready_lock = new object();
        private object cloud_dirty_lock = new object();

        // asynchronously update current inverter and battery status
        private bool _bGUpdateIsRunning;

        // Set, under is_running_lock, when the loop has left on a pause; ContinueBackgroundUpdate
        // then starts it again.
        private bool _bGUpdateLoopEnded;

        private HardwareStatusHandler()
        {
            m_dbhHSBufferHandler = new DoubleBufferHandler<SystemStatus>();
            // The buffer starts with an empty SystemStatus, so WorkWithReadyStatus has a non-null
            // value to hand out before the first tick has read anything.
            m_dbhHSBufferHandler.Initialize( null, new SystemStatus() );

            // Every callback starts as a no-op, so the Call_* wrappers have something to invoke
            // before any SetupCallBack_* method is used.
            cb_func_need_auth_to_cloud = () =>
            {
            };

            cb_func_sync_success = status =>
            {
            };

            cb_func_sync_fail = ex =>
            {
            };

            cb_func_sync_start = () =>
            {
            };

            cb_func_ask_to_login_for_cloud_device = () =>
            {
            };

            cb_func_show_need_connect_to_device = () =>
            {
            };

            cb_func_connected_to_cloud = () =>
            {
            };

            cb_func_connected_to_directconnect = () =>
            {
            };

            cb_func_found_invalid_firmware = () =>
            {
            };

            cb_func_sync_time = () =>
            {
            };

            // Going through the property also sets the dirty flag. On the first tick this forces a
            // cloud query, and it blanks the status if neither source delivered data.
            IsCloudDataReady = true;
        }

        #endregion

        #region Asynchronous Data Updating Function

        /// <summary>
        /// Sets the running flag and clears the ended flag under one lock before the loop starts,
        /// so a ContinueBackgroundUpdate racing with this call cannot see a stale "ended" state.
        /// The loop runs on the thread pool, so every callback fires there and not on the caller's
        /// thread.
        /// </summary>
        public async void StartHandling()
        {
            lock ( is_running_lock )
            {
                _bGUpdateIsRunning = true;
                _bGUpdateLoopEnded = false;
            }

            await Task.Run( async () =>
            {
                // Starting at the period makes the first ++ give 13, which is >= 12, so the cloud
                // is asked on the very first tick that falls back to it.
                int int_cloud_tick_round = const_int_cloud_tick_rounds;
                bool is_start_sync_triggered = false;
                int int_cloud_connection_retry = 0;

                // The flag is read only here, so a pause takes effect after the current tick and
                // its 5 s delay. Once the loop has exited, ContinueBackgroundUpdate starts it again.
                while ( IsLoopToGoOn() )
                {
                    // admin setting switch!!
                    var IsAllowDirectConnect = ConfigData.Instance.ShouldUseDirectConnect;

                    bool should_contact_api = true;
                    bool is_data_updated = false;

                    if ( IsAllowDirectConnect )
                    {
                        // ask socket connection for system stat (and use it to handler things like update)
                        var result = SocketConnectionHandler.ConnectToSocket(
                            ConfigData.Instance.ServerIP,
                            ConfigData.Instance.ServerPort,
                            new SocketConnectionMessage
                            {
                                CMD = SocketConnectionCMD.RequestStatus,
                            } );

                        // Any reply other than Heartbeat_Fail counts as a direct-connection
                        // success, and its SystemStatus becomes the current status.
                        if ( result.CMD != SocketConnectionCMD.Heartbeat_Fail )
                        {
                            // Every write into the in-progress instance in this class passes true
                            // as the last argument. The status read back through
                            // WorkWithReadyToUseInstance just below is the one this write put in.
                            m_dbhHSBufferHandler.WorkWithInProgressInstance( ( ref SystemStatus status ) =>
                            {
                                try
                                {
                                    status = result.SystemStatus;
                                }
                                catch ( Exception ex )
                                {
                                    LowLevelExceptionHandler.HandleException
                                        ( ex, "StartHandling", "HardwareStatusHandler", "App" );
                                }
                            }, true );

                            // again.... should be no invalid firmware or .... bla bla
                            bool is_firmware_invalid = false;
                            // These locals keep their defaults (allowed, not invalid, no time
                            // sync) if the checks below throw, so a malformed status never blocks
                            // firmware updates or triggers a pause.
                            bool need_to_sync_time = false;
                            bool is_allow_firmware_update = true;

                            m_dbhHSBufferHandler.WorkWithReadyToUseInstance( ( ref SystemStatus status ) =>
                            {
                                try
                                {
                                    // Success is reported before the checks, so subscribers get
                                    // the new status even if a check throws afterwards.
                                    Call_SyncSuccess_CB( status );

                                    // checks
                                    is_allow_firmware_update = CheckFirmwareUpdateCompatibility( status );

                                    // A version counts as invalid only when it equals the invalid
                                    // marker exactly and also passes the compatibility check.
                                    is_firmware_invalid = is_allow_firmware_update &&
                                                          status.Inverter.FirmwareVersion.Equals(const_string_invalid_firmware_version);

                                    // A time-sync request is raised on every tick in which
                                    // status.OuijaBoard.HasTimeSynced is false, not only once.
                                    need_to_sync_time = !status.OuijaBoard.HasTimeSynced;
                                }
                                catch ( Exception e )
                                {
                                    LowLevelExceptionHandler.HandleException( e, "StartHandling",
                                        "HardwareStatusHandler", "App" );
                                }
                            } );

                            // Written on every successful direct tick. Example: with a firmware
                            // version "X1010Y", CheckFirmwareUpdateCompatibility returns false, so
                            // AllowToUpdateFirmware becomes false.
                            ConfigData.Instance.AllowToUpdateFirmware = is_allow_firmware_update;

                            // socket connected cb
                            should_contact_api = false;
                            // Remembers that direct data was flowing, so the first tick that falls
                            // back to the cloud can announce a new sync start.
                            is_start_sync_triggered = true;
                            is_data_updated = true;

                            Call_ConnectedToDC_CB();

                            // Both sides of & are plain bools, so both are evaluated; reporting
                            // needs the config switch and an invalid version together.
                            if ( ConfigData.Instance.NeedToReportInvalidFirmware & is_firmware_invalid )
                            {
                                Call_FoundInvalidFirmware_CB();
                                // The pause does not cut this tick short. The time sync below
                                // still runs, the 5 s delay passes, and the loop exits at its next
                                // check.
                                PauseBackgroundUpdate();
                            }

                            if ( need_to_sync_time )
                            {
                                Call_TimeSynchronize();
                            }
                        }
                    }

                    if ( should_contact_api )
                    {
                        // if we found that we just disconnect to cloud
                        if ( is_start_sync_triggered )
                        {
                            // Direct data has just been lost, so the retry count starts again. The
                            // round is set to the period so the ++ below gives 13 and the cloud is
                            // asked in this same tick.
                            Call_SyncStart_CB();
                            int_cloud_connection_retry = 0;
                            int_cloud_tick_round = const_int_cloud_tick_rounds;

                            is_start_sync_triggered = false;
                        }

                        if ( IsCloudDataReady )
                        {
                            // Example: after a success at round 13, the modulo leaves 1; the round
                            // then reaches 12 eleven ticks later. After that success 12 % 12
                            // leaves 0, so later queries come every 12 ticks. A failure leaves the
                            // round at or above 12, so the cloud is retried on every tick.
                            if ( ++int_cloud_tick_round >= const_int_cloud_tick_rounds )
                            {
                                if ( ConfigData.Instance.HasLoggedIn )
                                {
                                    // ask cloud for data
                                    if ( false == await ConnectToWebAPI() )
                                    {
                                        // The post-increment compares the old value. Failures
                                        // while it is 0 to 3 are silent, so the fifth consecutive
                                        // failure and every one after it report "Failed to contact
                                        // web api!". ConnectToWebAPI may already have reported its
                                        // own failure on the same tick.
                                        if ( int_cloud_connection_retry++ > 3 )
                                        {
                                            // fail to connect to cloud API 5 sec per try
                                            Call_SyncFail_CB( new Exception( "Failed to contact web api!" ) );
                                        }
                                    }
                                    else
                                    {
                                        int_cloud_connection_retry = 0;
                                        int_cloud_tick_round %= const_int_cloud_tick_rounds;

                                        // if local has broken down, and now we have cloud redundancy
                                        // mark the data as updated so the status is not reset
                                        is_data_updated = true;
                                    }
                                }
                                else
                                {
                                    // Turns cloud polling off until CloudAuthorizationDone or
                                    // StartCloudUpdate. The setter also marks the data dirty, so
                                    // this tick's end blanks the status if no direct data arrived.
                                    IsCloudDataReady = false;

                                    // Need To Ask Login, only for Hardware App
                                    if ( ConfigData.Instance.NeedToAskLogin )
                                    {
                                        Call_NeedToLogin_CB();
                                    }
                                }
                            }
                        }
                    }

                    // Blanks the status only when this tick produced no data and a cloud-readiness
                    // change is pending, so stale data is not shown after the cloud was switched
                    // or lost.
                    if ( !is_data_updated && IsCloudDataDirty )
                    {
                        m_dbhHSBufferHandler.WorkWithInProgressInstance( ( ref SystemStatus status ) =>
                        {
                            try
                            {
                                status = new SystemStatus();
                            }
                            catch ( Exception ex )
                            {
                                LowLevelExceptionHandler.HandleException( ex, "StartHandling",
                                    "HardwareStatusHandler", "App" );
                            }
                        }, true );

                        Call_SyncStart_CB();
                    }

                    // this is for updating the syncing popup when cloud comes back after some time
                    if ( IsCloudDataDirty )
                    {
                        // force to call web api again
                        int_cloud_tick_round = const_int_cloud_tick_rounds;

                        // Clearing the flag here makes the blanking above run once per change of
                        // IsCloudDataReady, not on every tick without data.
                        IsCloudDataDirty = false;
                    }

                    // sync every 5 sec
                    await Task.Delay( const_int_tick_time );
                }
            } );
        }

        /// <summary>
        /// Also records whether the loop is leaving. ContinueBackgroundUpdate restarts the loop
        /// only when this method has seen the pause. If resume arrives while the loop is still in
        /// its delay, the same loop simply carries on.
        /// </summary>
        private bool IsLoopToGoOn()
        {
            lock ( is_running_lock )
            {
                _bGUpdateLoopEnded = !_bGUpdateIsRunning;
                return _bGUpdateIsRunning;
            }
        }

        /// <summary>
        /// Returns false when the firmware version contains any of the three listed substrings
        /// anywhere. For example, "A1212B" is rejected while "1213" passes.
        /// </summary>
        private bool CheckFirmwareUpdateCompatibility( SystemStatus status )
        {
            return !status.Inverter.FirmwareVersion.Contains("1010") &&
                   !status.Inverter.FirmwareVersion.Contains("1111") &&
                   !status.Inverter.FirmwareVersion.Contains("1212");
        }

        #endregion

        #region Update Data

        // should connect to web api
        private async Task<bool> ConnectToWebAPI()
        {
            // With no sync serial number there is nothing to query, so cloud polling is switched
            // off (which also marks the data dirty) and the user is asked to connect a device.
            if ( ConfigData.Instance.WebAPISyncSN.Equals(string.Empty) )
            {
                IsCloudDataReady = false;
                Call_NeedToConnectDevice_CB();

                return false;
            }
            else
            {
                var result = await ContactWebAPI(APIType.GET_SYSTEM_STATUS,
                    new WebAPIRequest
                    {
                        SerialNumber = ConfigData.Instance.WebAPISyncSN,
                        Username = ConfigData.Instance.CloudUsername
                    } );

                // Both the reply and its SystemStatus must be present. Otherwise "Cloud Data
                // Error!" goes to the fail callback and false is returned, which counts toward the
                // caller's retry limit.
                if ( ( result != null ) && ( result.SystemStatus != null ) )
                {
                    Call_ConnectedToCloud_CB();

                    // data available!
                    m_dbhHSBufferHandler.WorkWithInProgressInstance( ( ref SystemStatus status ) =>
                    {
                        try
                        {
                            status = result.SystemStatus;
                        }
                        catch ( Exception ex )
                        {
                            LowLevelExceptionHandler.HandleException( ex, "ConnectToWebAPI", "HardwareStatusHandler", "App" );
                        }
                    }, true );

                    // Reads back the status just written and reports it through the sync-success
                    // callback, the same way a direct-connection success does.
                    m_dbhHSBufferHandler.WorkWithReadyToUseInstance( OnCloudStatusReady );

                    return true;
                }
                else
                {
                    Call_SyncFail_CB( new Exception( "Cloud Data Error!" ) );

                    return false;
                }
            }
        }

        #endregion

        #region Call Back

        /// <summary>
        /// The action receives the status by value, not by ref, so it cannot replace the buffered
        /// instance. It runs inside the buffer handler's read call, on the caller's thread.
        /// </summary>
        public void WorkWithReadyStatus(Action<SystemStatus> action)
        {
            m_dbhHSBufferHandler.WorkWithReadyToUseInstance( ( ref SystemStatus status ) => { action( status ); } );
        }

        private void OnCloudStatusReady( ref SystemStatus status )
        {
            Call_SyncSuccess_CB( status );
        }

        // only happens when data is not available at all, means there are no instance of inverter and battery status from
        // any place
        private void Call_NeedAuthorizeToCloud_CB()
        {
            try
            {
                cb_func_need_auth_to_cloud();
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_need_auth_to_cloud", "HardwareStatusHandler", "App" );
            }
        }

        /// <summary>
        /// Every Call_* wrapper below invokes one callback field and sends any exception to
        /// LowLevelExceptionHandler. A faulty subscriber therefore never ends the polling loop. If
        /// a SetupCallBack_* method was given null, the NullReferenceException is logged the same
        /// way.
        /// </summary>
        private void Call_NeedToLogin_CB()
        {
            try
            {
                cb_func_ask_to_login_for_cloud_device();
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_ask_to_login_for_cloud_device", "HardwareStatusHandler", "App" );
            }
        }

        private void Call_SyncSuccess_CB( SystemStatus status)
        {
            try
            {
                cb_func_sync_success( status );
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_sync_success", "HardwareStatusHandler", "App" );
            }
        }

        private void Call_SyncFail_CB( Exception ex )
        {
            try
            {
                cb_func_sync_fail( ex );
            }
            catch ( Exception e )
            {
                LowLevelExceptionHandler.HandleException( e, "cb_func_sync_fail", "HardwareStatusHandler", "App" );
            }
        }

        private void Call_ConnectedToCloud_CB()
        {
            try
            {
                cb_func_connected_to_cloud();
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_connected_to_cloud", "HardwareStatusHandler", "App" );
            }
        }

        private void Call_ConnectedToDC_CB()
        {
            try
            {
                cb_func_connected_to_directconnect();
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_connected_to_directconnect", "HardwareStatusHandler", "App" );
            }
        }

        private void Call_NeedToConnectDevice_CB()
        {
            try
            {
                cb_func_show_need_connect_to_device();
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_show_need_connect_to_device", "HardwareStatusHandler", "App" );
            }
        }

        private void Call_SyncStart_CB()
        {
            try
            {
                cb_func_sync_start();
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_sync_start", "HardwareStatusHandler", "App" );
            }
        }

        private void Call_FoundInvalidFirmware_CB()
        {
            try
            {
                cb_func_found_invalid_firmware();
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_found_invalid_firmware", "HardwareStatusHandler", "App" );
            }
        }

        private void Call_TimeSynchronize()
        {
            try
            {
                cb_func_sync_time();
            }
            catch ( Exception ex )
            {
                LowLevelExceptionHandler.HandleException( ex, "cb_func_sync_time", "HardwareStatusHandler", "App" );
            }
        }

        /// <summary>
        /// Each SetupCallBack_* method replaces the single stored delegate; a later call drops the
        /// earlier subscriber, and the change applies from the next invocation.
        /// </summary>
        public void SetupCallBack_ConnectedToCloud( Action action )
        {
            cb_func_connected_to_cloud = action;
        }

        public void SetupCallBack_ConnectedToDirectConnect( Action action )
        {
            cb_func_connected_to_directconnect = action;
        }

        public void SetupCallBack_SyncStart( Action action )
        {
            cb_func_sync_start = action;
        }

        public void SetupCallBack_SyncSuccess( Action<SystemStatus> action )
        {
            cb_func_sync_success = action;
        }

        public void SetupCallBack_SyncFail( Action<Exception> action )
        {
            cb_func_sync_fail = action;
        }

        public void SetupCallBack_NeedAuthorizationToCloud( Action action )
        {
            cb_func_need_auth_to_cloud = action;
        }

        public void SetupCallBack_AskToLoginForCloudDevice( Action action )
        {
            cb_func_ask_to_login_for_cloud_device = action;
        }
            
        public void SetupCallBack_NeedToConnectDevice( Action action )
        {
            cb_func_show_need_connect_to_device = action;
        }

        public void SetupCallBack_FoundInvalidFirmware( Action action )
        {
            cb_func_found_invalid_firmware = action;
        }

        public void SetupCallBack_SyncTime( Action action )
        {
            cb_func_sync_time = action;
        }

        #endregion

        #region External Event

        /// <summary>
        /// All three cloud switches go through the IsCloudDataReady setter, which marks the data
        /// dirty even when the value does not change. The loop then forces a cloud query on the
        /// next tick if the cloud is ready, and blanks the status if a tick brings no data.
        /// </summary>
        public void CloudAuthorizationDone()
        {
            IsCloudDataReady = true;
        }

        public void StartCloudUpdate()
        {
            IsCloudDataReady = true;
        }

        public void DisableCloud()
        {
            // The loop stops asking the cloud from its next tick. If direct connection also yields
            // nothing, that tick's end blanks the status and signals a sync start.
            IsCloudDataReady = false;
        }

        public void PauseBackgroundUpdate()
        {
            // Only clears the flag; the loop notices it at its next IsLoopToGoOn check, after
            // finishing the current tick and its delay.
            ISBGUpdateIsRunning = false;
        }

        public void ContinueBackgroundUpdate()
        {
            bool restart;
            lock ( is_running_lock )
            {
                _bGUpdateIsRunning = true;
                // The restart decision and the flag reset happen under the same lock that
                // IsLoopToGoOn uses. Of two racing resumes, only one sees the ended loop and
                // starts a new one.
                restart = _bGUpdateLoopEnded;
                _bGUpdateLoopEnded = false;
            }

            if ( restart )
            {
                // The status read before the pause is not the device's now (a firmware update
                // started from it would start again): it is blanked until the loop reads anew.
                m_dbhHSBufferHandler.WorkWithInProgressInstance( ( ref SystemStatus status ) => { status = new SystemStatus(); }, true );
                // StartHandling sets the flags again and runs a fresh loop with its counters
                // reset, so the first tick may query the cloud at once.
                StartHandling();
            }
        }

        #endregion

        #region Attributes

        public static float s_float_cloud_connection_detection_time = 10.0f;

        private Action<SystemStatus> cb_func_sync_success;

        private Action<Exception> cb_func_sync_fail;

        private Action cb_func_need_auth_to_cloud;

        private Action cb_func_sync_start;

        private Action cb_func_ask_to_login_for_cloud_device;

        private Action cb_func_connected_to_cloud;

        private Action cb_func_connected_to_directconnect;

        private Action cb_func_show_need_connect_to_device;

        private Action cb_func_found_invalid_firmware;

        private Action cb_func_sync_time;

        private bool _cloud_data_ready;

        private bool _cloud_data_dirty;

        #endregion
    }
}
