using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Linq;
using System.Threading;
using SeldeNex.App.Setting;
using System.ComponentModel.DataAnnotations;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.IO;

namespace SeldeNex.App.Framework.Network
{
    /// <summary>
    /// The class offers API related to TCP/IP network connection
    /// </summary>
    public static class NetworkConnect
    {
        /// <summary>
        /// Possible result type when contacting Quanotia WebAPI
        /// </summary>
        public enum WebAPIContactResultType
        {
            /// <summary>
            /// OK is returned for a successful login; the other values name why a call or login did
            /// not succeed, and most of them also reach listeners through EventCannotAccessWebAPI.
            /// </summary>
            OK,
            NEED_AUTH,
            NO_INTERNET,
            API_IS_DOWN,
            INCORRECT_USERNAME_PASSWORD,
            LOCKOUT,
            NO_PERMISSION,
            REQUEST_TIMEOUT,
            UNKNOWN,
            // The app's screens name some results otherwise; ERROR_USERNAME_WRONG, ERROR_SN_WRONG
            // and ERROR_SN_FORMAT_WRONG are results of their own.
            NO_ERROR = OK,
            ERROR_COMM_FAIL = NO_INTERNET,
            ERROR_NOT_LOGGEDIN = NEED_AUTH,
            ERROR_PASSWORD_WRONG = INCORRECT_USERNAME_PASSWORD,
            ERROR_LOCKED_OUT = LOCKOUT,
            ERROR_UNAUTHORIZED_USER = NO_PERMISSION,
            ERROR_USERNAME_WRONG = UNKNOWN + 1,
            ERROR_SN_WRONG,
            ERROR_SN_FORMAT_WRONG
        }

        /// <summary>
        /// Standard json object format used in Quanotia WebAPI
        /// </summary>
        public class TokenResponse
        {
            /// <summary>
            /// All three fields start null, so a token response that carries no error key leaves
            /// error null and counts as a success in ContactWebAPIForGetNewToken.
            /// </summary>
            public TokenResponse()
            {
                access_token = null;
                error = null;
                error_description = null;
            }
            public string access_token { get; set; }
            public string error { get; set; }
            public string error_description { get; set; }

        }

        /// <summary>
        /// Body description to be sent to Quanotia WebAPI
        /// </summary>
        public class WebAPIRequest
        {
            public string Username { get; set; }

            public string Password { get; set; }
           
            
            public string SerialNumber { get; set; }

            /// <summary>
            /// The getter is private so Newtonsoft.Json does not write the raw object out; it
            /// reaches the body only through Data, wrapped under its expected key.
            /// </summary>
            public DeviceConfiguration DeviceConfig { private get; set; }

            public HardwareSettings InstallerSetting { private get; set; }

            /// <summary>
            /// It is used for SetDeviceConfig, SetInstallerSetting commands only
            /// </summary>
            public string Data
            {
                get
                {
                    // DeviceConfig is checked first, so when both objects are set only the device
                    // configuration is sent and the installer setting is dropped.
                    if(DeviceConfig != null)
                    {
                        // the reason is that Json on WebAPI always need a DeviceControlVM instance on json format 
                        var some_obj = new  { DeviceControlVM = DeviceConfig };
                        return JsonConvert.SerializeObject(some_obj);
                    }

                    if(InstallerSetting != null)
                    {
                        // the reason is that Json on WebAPI always need a ElectricalConfigurationVM instance on json format 
                        var some_obj = new { ElectricalConfigurationVM = InstallerSetting };
                        return JsonConvert.SerializeObject(some_obj);
                    }

                    // With neither object set the body is an empty JSON object rather than null,
                    // so StringContent always receives a string.
                    return "{}";
                }
            }
        }

        /// <summary>
        /// Data are sent from Quanotia WebAPI
        /// </summary>
        public class WebAPIReceivedData
        {
            public bool Success {get;set;}
            [JsonProperty("ErrorMessage")]
            public string Message { get; set; }

            /// <summary>
            /// It is used for U_WIndow and A_Window (GET_USER_SERIALNUMBER)
            /// </summary>
            public List<ProductApiDto> ProductsInfo { get; set; }

            /// <summary>
            /// It is used for Monitoring function only (GET_SYSTEM_STATUS)
            /// </summary>
            public SystemStatus SystemStatus { get; set; }

            public string IoTData { get; set; }

            /// <summary>
            /// It is used for GetRole command only (GET_ROLE)
            /// </summary>
            public string QuanotiaUserType { get; set; }

            /// <summary>
            /// It is used for GetRole command only (GET_ROLE)
            /// </summary>
            public Boolean IsElectricalCertified { get; set; }

            /// <summary>
            /// It is used for Device Configuration function (GET_IOT_CONNECTION_KEY, GET_DEVICE_CONFIGURATION, SET_DEVICE_CONFIGURATION)
            /// </summary>
            public LeiaIoTHubInfoDTO ProductIoTHubInfoDTO { get; set; }
            public ProductDeviceControlApiDTO ProductDeviceControlInfo { get; set; }

            /// <summary>
            ///  It is used for Installer Setting function (GET_INSTALLER_SETTING, SET_INSTALLER_SETTING) 
            /// </summary>
            public ElectricalConfigurationInfo ElectricalConfigurationInfo { get; set; }

            /// <summary>
            /// Set by ConnectToMultiSiteServerWithDataValidation: whether the cloud took the data.
            /// </summary>
            [JsonIgnore]
            public bool IsNetworkiingSuccess { get; set; }
        }

        /// <summary>
        /// It is used for Device Configuration function (GET_IOT_CONNECTION_KEY) 
        /// </summary>
        public class LeiaIoTHubInfoDTO
        {
            public string HostName { get; set; }
            public string IotHubPrimaryKey { get; set; }
        }

        /// <summary>
        /// It is used for Installer Setting function (GET_INSTALLER_SETTING, SET_INSTALLER_SETTING) 
        /// </summary>
        public class ElectricalConfigurationInfo
        {
            /// <summary>
            /// If this setting is false, instaler can change Electrical setting parameters and on the other hand
            /// If it is true, the Electrical setting page will be read only.
            /// </summary>
            public bool IsReadOnly { get; set; }
            public HardwareSettings ElectricalConfiguration { get; set; }
        }

        /// <summary>
        /// It is used for Device Configuration function (GET_IOT_CONNECTION_KEY, GET_DEVICE_CONFIGURATION, SET_DEVICE_CONFIGURATION)
        /// </summary>
        public class ProductDeviceControlApiDTO
        {
            public DeviceConfiguration ProductDeviceControlInfo { get; set; }
        }

        /// <summary>
        /// It is used for U_WIndow and A_Window (GET_USER_SERIALNUMBER)
        /// </summary>
        public class ProductApiDto
        {
            public string SerialNumber { get; set; }
        }


        /// <summary>
        /// Types of request that can be sent to Quanotia WebAPI
        /// </summary>
        public enum APIType
        {
            GET_IOT_CONNECTION_KEY,
            GET_DEVICE_CONFIGURATION,
            SET_DEVICE_CONFIGURATION,
            GET_USER_SERIALNUMBER,
            GET_SYSTEM_STATUS,
            GET_INSTALLER_SETTING,
            SET_INSTALLER_SETTING,
            RESET_PIN,
            GET_ROLE,
            // The app's screens name some requests otherwise.
            CLOUD = GET_DEVICE_CONFIGURATION,
            GetDeviceControlInfo = GET_DEVICE_CONFIGURATION,
            SetDeviceControlInfo_Manual = SET_DEVICE_CONFIGURATION,
            GET_DEVICE_ELECTRICAL_CONFIG = GET_INSTALLER_SETTING,
            Leia_Azure_IoTHub = GET_IOT_CONNECTION_KEY
        } 

        /// <summary>
        /// Only Production is used in the shown code, as the value of s_environment_name.
        /// </summary>
        public enum RbEnvironment {
            DevLeia,
            TestLeia,
            DevVader,
            Production
        }

        /// <summary>
        /// This event is fired when the method NetworkConnect.ContactWebAPI() encouter a fail connection
        /// </summary>
        public static event EventHandler<WebAPIContactEventArgs> EventCannotAccessWebAPI;
        /// <summary>
        /// The event argument which is contained in "EventCannotAccessWebAPI"
        /// </summary>
        public class WebAPIContactEventArgs : EventArgs
        {
            public WebAPIContactResultType Result { get; set; }
        }

        /// <summary>
        /// Every endpoint URL below is built from this root when the class is first used, so a
        /// change here moves all calls together.
        /// </summary>
        public static readonly string s_web_api_root = Environment.GetEnvironmentVariable("LORVITIX_WEB_API_ROOT") ?? "https://api1.energy-cloud.example";

        /// <summary>
        /// It can read from this variable to determine the environment is running
        /// It is used for some unqiue purpose aaplication for specific enviornment
        /// </summary>
        public static readonly RbEnvironment s_environment_name = RbEnvironment.Production;

        /// <summary>
        /// It is used by Monitor and Diagnostic window only
        /// </summary>
        public static readonly string s_ai_instrumentation_key = "<APPLICATION_INSIGHTS_INSTRUMENTATION_KEY>";



        /// <summary>
        /// These URLs are fixed at type initialisation; GetAPIRespond builds its own paths from
        /// s_web_api_root and does not read the private ones.
        /// </summary>
        public static string s_web_api_token_url = string.Concat(s_web_api_root, "/token");
        private static string s_web_api_iot_connect_string_url = string.Concat(s_web_api_root, "/webapi/device/getdevicekey");
        private static string s_web_api_device_config_update_url = string.Concat(s_web_api_root, "/webapi/device/getdeviceconfiguration");
        private static string s_web_api_apply_device_config_url = string.Concat(s_web_api_root, "/webapi/device/setdeviceconfiguration");
        private static string s_web_api_get_device_sn_url = string.Concat(s_web_api_root, "/webapi/device/getdeviceserialnumbers");
        private static string s_web_api_get_device_latest_status_url = string.Concat(s_web_api_root, "/webapi/device/getsystemstatus");
        /// <summary>
        /// The {0} and {1} placeholders need string.Format with the serial and username before this
        /// URL can be used.
        /// </summary>
        private static string s_web_api_get_device_installer_setting_url = string.Concat(s_web_api_root, "/webapi/device/getinstallersetting?serial={0}&username={1}");
        private static string s_web_api_apply_device_installer_setting_url = string.Concat(s_web_api_root, "/webapi/device/sendsettingdatatodevice");

        private static string s_web_api_reset_pin_url = string.Concat(s_web_api_root, "/webapi/device/resetPin");

        private static string s_web_api_get_user_type_url = string.Concat(s_web_api_root, "/webapi/account/getmyroles");


        /// <summary>
        /// The per-request wait limit used by ContactWebAPI and ContactWebAPIForGetNewToken, for
        /// example 30 gives TimeSpan.FromSeconds(30).
        /// </summary>
        private static readonly int s_web_api_request_timeout = 30; // seconds
        private static readonly int s_web_api_request_timeout_allowance = 1;


        /// <summary>
        /// It is used to reflect the min left that a user's account is locked
        /// </summary>
        public static int s_int_current_lockout_min_left;

        // Declared first: static fields are set in the order written.
        private static readonly int s_int_reset_pin_retry_allow = 3;
        /// <summary>
        /// Wrong passwords a PIN reset still allows before the account locks.
        /// </summary>
        public static int s_int_remaining_retry_count = s_int_reset_pin_retry_allow;
        /// <summary>
        /// One source is shared by every ContactWebAPI call, so cancelling it stops all calls in
        /// flight, not only the one that created it.
        /// </summary>
        private static CancellationTokenSource m_cancelTSource;

        private static object _lock = new object();
        /// <summary>
        /// While this is true, ContactWebAPI does not return after an attempt but waits in 100 ms
        /// steps until ReleaseWebAPICall or cancellation.
        /// </summary>
        private static bool _block_api_call = false;


        /// <summary>
        /// Releases the block set by LockWebAPICall so that waiting API calls can continue
        /// </summary>
        public static void ReleaseWebAPICall()
        {
            lock(_lock)
            {
                // After release, a waiting ContactWebAPI loop checks continue_call_webapi; a call
                // that has already set it false then returns, and one that got a 401 sends the
                // request again.
                _block_api_call = false;
            }
            
        }


        /// <summary>
        /// Blocks API calls of this session until ReleaseWebAPICall is called
        /// </summary>
        public static void LockWebAPICall()
        {
            lock (_lock)
            {
                // Set after every failure except a GET_ROLE result with Success false, so the
                // calling code has to release or cancel before those calls come back.
                _block_api_call = true;
            }
        }


        private static bool s_bool_is_block
        {
            get
            {
                lock(_lock)
                {
                    return _block_api_call;
                }
            }
        }


        /// <summary>
        /// Specifically design for methods that call WebAPI but decided to cancel it up on its execution 
        ///                          for EXAMPLE it is called when user press LogOff while logging in
        /// </summary>
        public static void CancelCurrentWebAPISession()
        {
            // Cancel can throw if the source was disposed by a finished call on another thread;
            // that is swallowed so log off never fails here.
            try
            {
                if (m_cancelTSource != null)
                {
                    m_cancelTSource.Cancel();
                }
            }
            catch { }
            
        }

        /// <summary>
        /// This method checks to see if there is a connection with a IP and port on this device
        /// </summary>
        /// <param name="ip">target IP</param>
        /// <param name="port">target port</param>
        /// <param name="timeout">in milliseconds</param>
        /// <returns></returns>
        private static bool Ping(string ip, int port, int timeout)
        {
            try
            {

                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    // Only IPv4 is tried, and IPAddress.Parse throws on a host name or malformed
                    // text, which the catch turns into false.
                    var result = socket.BeginConnect(IPAddress.Parse(ip), port, null, null);

                    // A connect that finishes within the timeout but is refused still signals the
                    // wait handle, so socket.Connected is needed to tell success from refusal.
                    return result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout)) && socket.Connected;
                }
            }
            catch (Exception ex)
            {
                LowLevelExceptionHandler.HandleException(ex, "Ping", nameof(NetworkConnect), "App");
                return false;
            }
        }

        /// <summary>
        /// This method checks to see if there is a connection with a IP and port on this device. Retry is included
        /// </summary>
        /// <param name="ip">target IP</param>
        /// <param name="port">target port</param>
        /// <param name="timeout">in milliseconds</param>
        /// <param name="retry">number of retry time if connection is failed</param>
        /// <returns></returns>
        public static bool Ping(string ip, int port, int timeout, int retry = 0)
        {
            int count = 0;
            bool res = false;
            // retry counts extra attempts: retry 0 makes one attempt and retry 2 makes at most
            // three, each up to timeout milliseconds.
            while (res==false && count <= retry)
            {
                res = Ping(ip, port, timeout);
                count++;
            }


            return res;
        }






        /// <summary>
        /// There are some Host IP and Host Subnet Mask returned from this method. 
        /// It is in charge of searching for the right one. The right means it has ethernet or wifi and 
        /// can access WebAPI when disconnect with Quanotia devices without valid host ip.       
        /// </summary>
        /// <param name="local_ip"></param>
        /// <param name="subnet_mask"></param>
        public static void GetLocalIPAndSubnetMask(out IPAddress local_ip, out IPAddress subnet_mask)
        {
            try
            {
                // Both outputs are set before any work so every path, including one with no
                // matching interface, returns defined values; null means none found.
                local_ip = null;
                subnet_mask = null;


                // Find the host ip which has wifi or ethernet. This IP can also be used to access WEbAPI
                // Therefore, if it is fail to communicate with IoT device, it can try using WebAPI
                // This solution is provided in design 
                var all_network = NetworkInterface.GetAllNetworkInterfaces();
                foreach (var network in all_network)
                {
                    // Only Ethernet and Wi-Fi adapters are looked at, so cellular, loopback and
                    // virtual adapters are skipped.
                    if ((network.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                        || network.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                        )
                    {
                        var ip_info = network.GetIPProperties().UnicastAddresses;
                        foreach (var ip in ip_info)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // An IPv4 address with no mask is skipped, so the first result
                                // always has both values set together.
                                if (ip.IPv4Mask != null)
                                {
                                    local_ip = ip.Address;
                                    subnet_mask = ip.IPv4Mask;
                                    break;
                                }
                            }
                        }

                        // The inner break leaves only the address loop; this stops the interface
                        // loop so the first usable adapter wins.
                        if (local_ip != null) break;
                    }
                }

            }
            catch (Exception ex)
            {
                local_ip = null;
                subnet_mask = null;
                LowLevelExceptionHandler.HandleException(ex, "GetLocalIPAndSubnetMask", nameof(NetworkConnect), "App");

            }
        }



        /// <summary>
        /// This is the main method to access WebAPI with different SwitchCase depending on APIType  
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static async Task<WebAPIReceivedData> ContactWebAPI(APIType type, WebAPIRequest data)
        {
            using (var http_client = new HttpClient())
            {
                WebAPIReceivedData received_data = null;
                bool continue_call_webapi = true;

                // The source is created lazily and replaced once cancelled, so a Cancel from any
                // caller affects the calls in flight that share it.
                CancellationTokenSource cancel_source;
                CancellationToken cancel_token;
                lock (_lock)
                {
                    if(m_cancelTSource== null || m_cancelTSource.IsCancellationRequested) m_cancelTSource = new CancellationTokenSource();
                    cancel_source = m_cancelTSource;
                    cancel_token = cancel_source.Token;
                }


                try
                {
                   
                    
                    while (continue_call_webapi)
                    {

                        // Checked at the top of each pass so a cancellation during a blocked wait
                        // or retry ends the loop before another request is sent.
                        if (cancel_token.IsCancellationRequested)
                        {
                            cancel_token.ThrowIfCancellationRequested();
                        }


                        try
                        {
                            KeyValuePair<HttpStatusCode, string> contact_result;

                            try { 
                                using (CancellationTokenSource cts = new CancellationTokenSource())
                                {
                                    

                                    Task<HttpResponseMessage> response_task = GetAPIRespond(type, http_client, data);
                                    // The timer starts after the request task has been made, so
                                    // the 30 s limit covers the wait for headers, not reading the
                                    // body.
                                    cts.CancelAfter(TimeSpan.FromSeconds(s_web_api_request_timeout));

                                    // Wait blocks this thread, and both a timeout and a request
                                    // cancelled by HttpClient end up as
                                    // OperationCanceledException, reported as RequestTimeout.
                                    Task.WaitAny(new Task[] { response_task }, cts.Token);
                                    var res = response_task.GetAwaiter().GetResult();

                                    string str_res_content = await res.Content.ReadAsStringAsync();
                                    contact_result = new KeyValuePair<HttpStatusCode, string>(res.StatusCode, str_res_content);
                                }
                            }
                            catch(OperationCanceledException)
                            {

                                // A timeout is turned into a 408 status so it flows through the
                                // same status checks as a real server reply.
                                contact_result = new KeyValuePair<HttpStatusCode, string>(HttpStatusCode.RequestTimeout, string.Empty);
                            }
                            catch(Exception ex)
                            {
                                throw ex;
                            }



                            // A 401 leaves continue_call_webapi true, so once the block is
                            // released the request is sent again with whatever token ConfigData
                            // then holds.
                            if (contact_result.Key == HttpStatusCode.Unauthorized)
                            {
                                // authentication failed
                                EventCannotAccessWebAPI?.Invoke(null, new WebAPIContactEventArgs
                                {
                                    Result = WebAPIContactResultType.NEED_AUTH
                                });


                                LockWebAPICall();
                            }
                            else if (
                                contact_result.Key == HttpStatusCode.NotFound
                                || contact_result.Key == HttpStatusCode.ServiceUnavailable
                                || contact_result.Key == HttpStatusCode.InternalServerError
                                )
                            {

                                // When API is turn off, it takes time to recover automatically 
                                // any layer before has to stop trying
                                EventCannotAccessWebAPI?.Invoke(null, new WebAPIContactEventArgs
                                {
                                    Result = WebAPIContactResultType.API_IS_DOWN
                                });


                                // 404, 500 and 503 all count as the API being down; any other
                                // status not tested here is reported as UNKNOWN below.
                                continue_call_webapi = false;

                                LockWebAPICall();

                            }
                            else if (contact_result.Key == HttpStatusCode.OK)
                            {

                                // A body that is not valid JSON throws here and is reported as
                                // UNKNOWN; a literal null body makes received_data null and the
                                // Success read throws.
                                received_data = JsonConvert.DeserializeObject<WebAPIReceivedData>(contact_result.Value);
                                if (received_data.Success)
                                {
                                    continue_call_webapi = false;
                                }
                                else
                                {
                                    // For GET_ROLE a Success of false is handed back to the caller
                                    // without an event or block, so the caller must check Success
                                    // itself.
                                    if (type != APIType.GET_ROLE)
                                    {
                                        // if the condition true there is a problem with login api. Please call login api
                                        EventCannotAccessWebAPI?.Invoke(null, new WebAPIContactEventArgs
                                        {
                                            Result = WebAPIContactResultType.NO_PERMISSION
                                        });

                                        continue_call_webapi = false;
                                        received_data = null;

                                        LockWebAPICall();
                                    }
                                    else
                                    {
                                        continue_call_webapi = false;
                                    }
                                }


                            }
                            else if(contact_result.Key == HttpStatusCode.RequestTimeout)
                            {
                                // what to do when there is a timeout
                                EventCannotAccessWebAPI?.Invoke(null, new WebAPIContactEventArgs {
                                    Result = WebAPIContactResultType.REQUEST_TIMEOUT
                                });

                                continue_call_webapi = false;

                                LockWebAPICall();
                            }
                            else
                            {
                                EventCannotAccessWebAPI?.Invoke(null, new WebAPIContactEventArgs
                                {
                                    Result = WebAPIContactResultType.UNKNOWN
                                });

                                continue_call_webapi = false;
                                received_data = null;

                                LockWebAPICall();
                            }


                        }catch (InvalidOperationException)
                        {
                            // this exception is thrown when there is no avaiablse connection
                            EventCannotAccessWebAPI?.Invoke(null, new WebAPIContactEventArgs
                            {
                                Result = WebAPIContactResultType.NO_INTERNET
                            });


                            continue_call_webapi = false;
                            received_data = null;

                            LockWebAPICall();


                        }catch(Exception ex)
                        {

                            // Any other failure is logged and reported as UNKNOWN, and the call
                            // returns null.
                            LowLevelExceptionHandler.HandleException(ex, "ContactWebAPI", nameof(NetworkConnect), "Network");

                            // Unknown exception has happened
                            EventCannotAccessWebAPI?.Invoke(null, new WebAPIContactEventArgs
                            {
                                Result = WebAPIContactResultType.UNKNOWN
                            });

                            continue_call_webapi = false;
                            received_data = null;

                            LockWebAPICall();

                        }



                        // wait here as long as API calls are blocked
                        while (s_bool_is_block)
                        {
                            // The delay uses the shared token, so CancelCurrentWebAPISession is
                            // the way out of this wait when no release comes.
                            await Task.Delay(100, cancel_token);
                        }

                    }


                }
                catch(OperationCanceledException)
                {
                    // A cancelled call returns a non-null object with Success false, while other
                    // failures return null, so callers must handle both.
                    received_data = new WebAPIReceivedData
                    {   
                        Success = false
                    };


                    // The source is disposed and cleared so the next ContactWebAPI call makes a
                    // new one; other calls keep their own token and end through the same cancellation.
                    lock (_lock)
                    {
                        cancel_source.Dispose();
                        if (m_cancelTSource == cancel_source) m_cancelTSource = null;
                    }
                }



                


                // Null here means the call failed in a way already reported through
                // EventCannotAccessWebAPI.
                return received_data;
            }
        }


        /// <summary>
        /// This methods send the actual request to Quanotia's WebAPI based on APIType
        /// </summary>
        /// <param name="type"></param>
        /// <param name="client"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static Task<HttpResponseMessage> GetAPIRespond(APIType type, HttpClient client, WebAPIRequest data)
        {
            // The header is removed first because Add would throw if Authorization were already
            // present on this client.
            if (client.DefaultRequestHeaders.Contains("Authorization"))
            {
                client.DefaultRequestHeaders.Remove("Authorization");
            }

            // The token is read again on each attempt, so a token renewed while the loop was
            // blocked is used on the retry.
            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {ConfigData.Instance.WebAPIToken}");

            switch (type)
            {
                case APIType.GET_IOT_CONNECTION_KEY:
                    {
                        // Status: Stable
                        // HTTP Method: GET
                        // Web api: /api/products/{serialnumber}/iothubkey
                        // Request: N/A
                        // Response:
                        //          {
                        //              "Success" : true/false
                        //              "ErrorMessage" : string
                        //              "ProductIoTHubInfoDTO" : {
                        //                  "HostName": string,
                        //                  "IotHubPrimaryKey": string
                        //              }
                        //          }
                        var command = $"/api/products/{data.SerialNumber}/iothubkey";
                        var url = $"{s_web_api_root}{command}";
                        // The built request is not sent; GetAsync uses only the URL, so the
                        // request object takes no part in the call.
                        return client.GetAsync(url);
                    }
                    
                case APIType.GET_DEVICE_CONFIGURATION:
                    {
                        // Status: Stable
                        // HTTP Method: GET
                        // Web api: /api/products/{serialnumber}/devicecontrol
                        // Request: N/A
                        // Response:
                        //          {
                        //              "Success" : true/false
                        //              "ErrorMessage" : string
                        //              "ProductDeviceControlInfo" : {
                        //                   "ACMotorOffBoostLevel": int,
                        //                   "ACMotorOnBoostLevel": int,
                        //                   "BatteryChargeCurrent": int,
                        //                   "BatteryDischargeCurrent": int,
                        //                   "BatteryFloatVoltage": double,
                        //                   "BatteryTakeoverVoltage": double,
                        //                   "CurrentIQ": int               
                        //              }
                        //          }
                        var command = $"/api/products/{data.SerialNumber}/devicecontrol";
                        var url = $"{s_web_api_root}{command}";
                        return client.GetAsync(url);
                    }

                case APIType.GET_INSTALLER_SETTING:
                    {
                        // Status: Developing
                        // HTTP Method: GET
                        // Web api: /api/products/{serialnumber}/electricalconfiguration
                        // Request: N/A
                        // Response: 
                        // 
                        //          {
                        //              "Success" : true/false
                        //                  example:   true
                        //              "ErrorMessage" : string
                        //              "ElectricalConfigurationInfo" : {
                        //                  "IsReadOnly" : true/false
                        //                      example:  false,
                        //                  "ElectricalConfiguration" : {
                        //                      "GridOverVoltageTripLimit": int,
                        //                      "GridOverVoltageResetLimit": int,
                        //                      "GridUnderVoltageTripLimit": int,
                        //                      "GridUnderVoltageResetLimit": int,
                        //                      "ExportPowerTripLimit_5sac": double,
                        //                      "ExportPowerResetLimit_5sac": double,
                        //                      "ExportPowerTripLimit_1sac": double,
                        //                      "ExportPowerResetLimit_1sac": double,
                        //                      "ExportPowerTripLimit_1sdc": double,
                        //                      "ExportPowerResetLimit_1sdc": double,
                        //                      "GridOverFrequencyTripLimit": double,
                        //                      "GridOverFrequencyResetLimit": double,
                        //                      "GridUnderFrequencyTripLimit": double,                  
                        //                      "GridUnderFrequencyResetLimit": double
                        //                    }
                        //          }                             
                        //}   
                        var command = $"/api/products/{data.SerialNumber}/electricalconfiguration";
                        var url = $"{s_web_api_root}{command}";
                        return client.GetAsync(url);
                    }

                case APIType.GET_ROLE:
                    {
                        // Status: Stable
                        // HTTP Method: GET
                        // Web api: /api/users/type
                        // Request: N/A
                        // Response: json
                        //          {
                        //              "Success" : true/false
                        //              example:  true
                        //              "ErrorMessage" : string
                        //              "QuanotiaUserType" : string
                        //              example :    Quanotia_WebApp_User
                        //                           Quanotia_WebApp_Installer
                        //                           Quanotia_WebApp_ElectricalInstaller
                        //          }

                        var command = "/api/users/type";
                        var url = $"{s_web_api_root}{command}";
                        return client.GetAsync(url);
                    }

                case APIType.GET_SYSTEM_STATUS:
                // An unknown APIType falls through to the system status request, so a new enum
                // value without its own case silently calls systemstatus.
                default:
                    {
                        // Status: Stable
                        // HTTP Method: GET
                        // Web api: /api/products/{serialnumber}/systemstatus
                        // Request: N/A
                        // Response: json
                        //          {
                        //              "Success" : true/false
                        //              example:   true
                        //              "ErrorMessage" : string
                        //              "SystemStatus" : {
                        //                  "BatteryChargingCurrent"    :  double,
                        //                  "BatteryCurrent"            :  double,
                        //                  "BatteryVoltage"            :  double,
                        //                  "DailyEnergyGeneration"     :  double,
                        //                  "DailyEnergyNational"       :  double,
                        //                  "DailyEnergyNational"       :  double,
                        //                  "DailyEnergyUsage"          :  double,
                        //                  "EnergyFlowEnergyChange"    :  double,
                        //                  "GeneratorState"            :  int,
                        //                  "GridOverVExTripLimit"      :  double,
                        //                  "GridOverVExcluson"         :  bool,
                        //                  "GridUnderVExTripLimit"     :  double,
                        //                  "GridUnderVExclusion"       :  bool,
                        //                  "GridVoltage"               :  double,
                        //                  "HardwareStatus"            :  double,
                        //                  "MeasuredGridFrequency"     :  double,
                        //                  "MeasuredOutputFrequency"   :  double,
                        //                  "MonthlyEnergyGeneration"   :  double,
                        //                  "MonthlyEnergyNational"     :  double,
                        //                  "MonthlyEnergyUsage"        :  double,
                        //                  "NationalLoadCurrent"       :  double,
                        //                  "NationalLoadVoltage"       :  double,
                        //                  "OutputLoadCurrent"         :  double,
                        //                  "OutputLoadVoltage"         :  double,
                        //                  "OutputPower"               :  double,
                        //                  "ProductEnabled"            :  bool,
                        //                  "State"                     :  string,
                        //                  "StateInt"                  :  int,
                        //                  "StatusFlags"               :  int,
                        //                  "StatusFlagsHex"            :  String,
                        //                  "YearlyEnergyGeneration"    :  double,
                        //                  "YearlyEnergyNational"      :  double,
                        //                  "YearlyEnergyUsage"         :  double
                        //                  }
                        //          }
                        var command = $"/api/products/{data.SerialNumber}/systemstatus";
                        var url = $"{s_web_api_root}{command}";
                        return client.GetAsync(url);
                    }


                case APIType.GET_USER_SERIALNUMBER:
                    {
                        // Status: Developing
                        // HTTP Method: GET
                        // Web api: /api/products
                        // Request: N/A
                        // Response: 
                        //          {
                        //              "Success" : true/false
                        //                  example:   true
                        //              "ErrorMessage" : string
                        //              "ProductsInfo" : [
                        //                  {
                        //                          "SerialNumber": string
                        //                          example: "RBT1001"
                        //                  }
                        //              ]
                        //          }   
                        var command = "/api/products";
                        var url = $"{s_web_api_root}{command}";
                        return client.GetAsync(url);
                    }

                case APIType.RESET_PIN:
                    {
                        // Status: Developing
                        // HTTP Method: POST
                        // Web api: /api/products/{serialnumber}/resetpin
                        // Request:
                        //          ""{serialnum}""
                        // Response:
                        //      N/A
                        //      For the c++ level, it checks the HTTP status whether it is 200 or not okay
                        //      It can try to read the content for the error

                        var command = $"/api/products/{data.SerialNumber}/resetpin";
                        var url = $"{s_web_api_root}{command}";
                        var request = new HttpRequestMessage(HttpMethod.Post, url);
                        // Only request.Content is passed to PostAsync, so the body is this JSON
                        // with a value key; the method and headers set on request are not used.
                        request.Content = new StringContent(JsonConvert.SerializeObject(new { value = data.SerialNumber }));
                        request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                        return client.PostAsync(url, request.Content);
                    }

                case APIType.SET_DEVICE_CONFIGURATION:
                    {
                        // Status: Stable
                        // HTTP Method: PUT
                        // Web api: /api/products/{serialnumber}/devicecontrol
                        // Request:
                        //          {
                        //              "ACMotorOffBoostLevel":  int,
                        //              "ACMotorOnBoostLevel": int,
                        //              "BatteryChargeCurrent": int,
                        //              "BatteryDischargeCurrent": int,
                        //              "BatteryFloatVoltage": double,
                        //              "BatteryTakeoverVoltage": double,
                        //              "CurrentIQ": int
                        //          }
                        // Response:
                        //      N/A
                        //      For the c++ level, it checks the HTTP status whether it is 200 or not okay
                        //      It can try to read the content for the error

                        var command = $"/api/products/{data.SerialNumber}/devicecontrol";
                        var url = $"{s_web_api_root}{command}";
                        var request = new HttpRequestMessage(HttpMethod.Put, url);
                        // The body comes from data.Data, so DeviceConfig must be set or the
                        // request body is an empty JSON object.
                        request.Content = new StringContent(data.Data);
                        request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                        return client.PutAsync(url, request.Content);

                    }


                case APIType.SET_INSTALLER_SETTING:
                    {
                        // Status: Developing
                        // HTTP Method: PUT
                        // Web api: /api/products/{serialnumber}/electricalconfiguration
                        // Request:
                        //          {
                        //                 "ElectricalConfigurationVM" :  
                        //                     {
                        //                         "GridOverVoltageTripLimit": int,
                        //                         "GridOverVoltageResetLimit": int,
                        //                         "GridUnderVoltageTripLimit": int,
                        //                         "GridUnderVoltageResetLimit": int,
                        //                         "ExportPowerTripLimit_5sac": double,
                        //                         "ExportPowerResetLimit_5sac": double,
                        //                         "ExportPowerTripLimit_1sac": double,
                        //                         "ExportPowerResetLimit_1sac": double,
                        //                         "ExportPowerTripLimit_1sdc": double,
                        //                         "ExportPowerResetLimit_1sdc": double,
                        //                         "GridOverFrequencyTripLimit": double,
                        //                         "GridOverFrequencyResetLimit": double,
                        //                         "GridUnderFrequencyTripLimit": double,
                        //                         "GridUnderFrequencyResetLimit": double
                        //                       }
                        //          }

                        // Response:
                        //      N/A
                        //      For the c++ level, it checks the HTTP status whether it is 200 or not okay
                        //      It can try to read the content for the error

                        var command = $"/api/products/{data.SerialNumber}/electricalconfiguration";
                        var url = $"{s_web_api_root}{command}";
                        var request = new HttpRequestMessage(HttpMethod.Put, url);
                        // InstallerSetting must be set and DeviceConfig left null, because Data
                        // sends the device configuration first when both are present.
                        request.Content = new StringContent(data.Data);
                        request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                        return client.PutAsync(url, request.Content);
                    }

                    
            }
        }



        /// <summary>
        /// it is designed to get a new token from Quanotia's WebAPI and store it on this device
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static WebAPIContactResultType ContactWebAPIForGetNewToken(string username, string password)
        {
            using (var http_client = new HttpClient())
            {
                try
                {
                    var request = new HttpRequestMessage(HttpMethod.Post, s_web_api_token_url);

                    // The login is sent as form fields with grant_type set to password, not as
                    // JSON.
                    request.Content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("grant_type", "password"),
                        new KeyValuePair<string, string>("username", username),
                        new KeyValuePair<string, string>("password", password),
                    }); ;

                    HttpResponseMessage response = null;
                    
                    try
                    {

                        using (CancellationTokenSource cts = new CancellationTokenSource())
                        {

                            Task<HttpResponseMessage> response_task = http_client.PostAsync(s_web_api_token_url, request.Content);
                            cts.CancelAfter(TimeSpan.FromSeconds(s_web_api_request_timeout));
                         
                            // Wait blocks the calling thread for up to the 30 s limit; a timeout
                            // becomes a 408 reply that is mapped to REQUEST_TIMEOUT below.
                            Task.WaitAny(new Task[] { response_task }, cts.Token);
                             response = response_task.GetAwaiter().GetResult();
                        }
                    }catch(OperationCanceledException)
                    {
                        // The RequestTimeout check below depends on this made-up reply.
                        response = new HttpResponseMessage(HttpStatusCode.RequestTimeout);
                    }catch(InvalidOperationException)
                    {
                        // this exception is thrown when there is no avaiablse connection
                        return WebAPIContactResultType.NO_INTERNET;

                    }catch(Exception ex)
                    {
                        throw ex;
                    }


                    // Only 404 and 408 are mapped here; every other status, including errors,
                    // reaches the JSON parse and is judged by its error field.
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        // this is often thrown when API is on maintaining or close/disconnect
                        return WebAPIContactResultType.API_IS_DOWN;
                    }else if(response.StatusCode == HttpStatusCode.RequestTimeout)
                    {
                        return WebAPIContactResultType.REQUEST_TIMEOUT;
                    }

                    // A body without an error key is taken as success even when access_token is
                    // missing or the status was not 200.
                    var response_data = JsonConvert.DeserializeObject<TokenResponse>(response.Content.ReadAsStringAsync().Result);
                    
                    if (response_data.error != null)
                    {
                        if (response_data.error.Equals("access_denied") || response_data.error.Equals("invalid_client"))
                        {
                            // wrong pass or un or connection are common common for this error message
                            return WebAPIContactResultType.INCORRECT_USERNAME_PASSWORD;
                        }
                        else if (response_data.error.Equals("account_lockout"))
                        {
                            // If error_description does not parse, time_out stays
                            // DateTime.MinValue and the minutes left come out far from a real
                            // value.
                            DateTime.TryParse(response_data.error_description, out DateTime time_out);
                            // Minutes is only the minutes part of the difference, not the total;
                            // 90 minutes left gives 30 + 1 = 31, and the + 1 rounds a part minute
                            // up.
                            s_int_current_lockout_min_left = (time_out - DateTime.UtcNow).Minutes + 1;
                            return WebAPIContactResultType.LOCKOUT;
                        }

                        return WebAPIContactResultType.UNKNOWN;
                    }


                    var token = response_data.access_token;

                    // Note that this global application data will be stored on the system
                    ConfigData.Instance.WebAPIToken = token;
                    ConfigData.Instance.CloudUsername = username;
                    FileHandler.WriteToFile(FileHandler.FileType.Config, ConfigData.Instance.SerializeToJson());

                    return WebAPIContactResultType.OK;
                }
                catch (Exception ex)
                {
                    LowLevelExceptionHandler.HandleException(ex, "ContactWebAPIForGetNewToken", nameof(NetworkConnect), "App");
                    return WebAPIContactResultType.UNKNOWN;
                }
            }
        }
    
        /// <summary>
        /// Sends a command that the device takes through the cloud, and tells in the reply
        /// whether the cloud took it.
        /// </summary>
        public static async Task<WebAPIReceivedData> ConnectToMultiSiteServerWithDataValidation(ObviVex.App.Framework.ServerCommand command)
        {
            WebAPIReceivedData result = null;
            switch (command)
            {
                case ObviVex.App.Framework.ServerCommand.ApplyInstallerSettingCommand:
                    result = await ContactWebAPI(APIType.SET_INSTALLER_SETTING, new WebAPIRequest
                    {
                        Username = ConfigData.Instance.CloudUsername,
                        SerialNumber = ConfigData.Instance.WebAPISyncSN,
                        InstallerSetting = HardwareSettings.Instance
                    });
                    break;
            }
            return result != null ? SetNetworkSuccess(result) : new WebAPIReceivedData();
        }

        private static WebAPIReceivedData SetNetworkSuccess(WebAPIReceivedData result)
        {
            result.IsNetworkiingSuccess = true;
            return result;
        }

        /// <summary>
        /// Resets the PIN of the current device through the cloud, after checking the account's
        /// password. One callback reports the outcome: reset, locked out for
        /// s_int_current_lockout_min_left minutes, locked out, wrong password with
        /// s_int_remaining_retry_count tries left, wrong password with the last try left, or no
        /// tries left.
        /// </summary>
        public static async Task PollAPIResetPIN(string username, string password, Action cb_reset, Action cb_lockout_min_left, Action cb_locked_out, Action cb_retry_left, Action cb_last_retry, Action cb_no_retry_left)
        {
            switch (ContactWebAPIForGetNewToken(username, password))
            {
                case WebAPIContactResultType.OK:
                    s_int_remaining_retry_count = s_int_reset_pin_retry_allow;
                    var result = await ContactWebAPI(APIType.RESET_PIN, new WebAPIRequest { Username = username, SerialNumber = ConfigData.Instance.WebAPISyncSN });
                    // The cloud refuses a reset once the device has used up its resets.
                    (result != null ? cb_reset : cb_no_retry_left)();
                    break;
                case WebAPIContactResultType.INCORRECT_USERNAME_PASSWORD:
                    s_int_remaining_retry_count = Math.Max(s_int_remaining_retry_count - 1, 0);
                    (s_int_remaining_retry_count > 1 ? cb_retry_left : s_int_remaining_retry_count == 1 ? cb_last_retry : cb_no_retry_left)();
                    break;
                case WebAPIContactResultType.LOCKOUT:
                    (s_int_current_lockout_min_left > 0 ? cb_lockout_min_left : cb_locked_out)();
                    break;
                default:
                    cb_locked_out();
                    break;
            }
        }
    }
}
