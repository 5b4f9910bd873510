using Newtonsoft.Json;
using SeldeNex.App.Framework.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeNex.App.AppData
{
    /// <summary>
    /// How the app reaches the device. The screens use several names for one way; those share
    /// one value. Invalid (0) is the default.
    /// </summary>
    public enum DeviceConnectionType
    {
        Invalid,
        Disconnect,
        WIFI,
        WiFi = WIFI,
        Wifi = WIFI,
        WiFi_WAN = WIFI,
        LOCAL_NETWORK = WIFI,
        LANCloud = WIFI,
        BT,
        Bluetooth = BT,
        Direct = BT,
        Cloud,
        CloudServer = Cloud,
        Local
    }

    /// <summary>
    /// Functions that depend on the user's login and role.
    /// </summary>
    public enum AccessToFunction
    {
        WEB_API,
        OnlyForSolace,
        OnlyForAdmin,
        ScheduleSetup,
        ResetPIN
    }

    /// <summary>
    /// The app's settings and state, kept as one instance and saved as JSON in the config file.
    /// </summary>
    public class ConfigData
    {
        /// <summary>
        /// Home owner and normal user are one type: what login stores and what is read.
        /// </summary>
        public enum UserTypes
        {
            NORMAL,
            HOMEOWNER = NORMAL,
            INSTALLER
        }

        /// <summary>
        /// Index of each tab of the main screen.
        /// </summary>
        public enum TabOrder
        {
            STATUS_TAB,
            DEVICE_TAB
        }

        /// <summary>
        /// ServerIP holds this while no device is configured.
        /// </summary>
        public static readonly string s_default_server_ip = "0.0.0.0";
        public static readonly int s_default_server_port = 18081;
        public static readonly int s_default_hotspot_port = s_default_server_port;
        // The device's hotspot and its controller's SSH account are settings of the machine.
        public static readonly string s_default_hotspot_ip = Setting("LORVITIX_HOTSPOT_IP", "10.77.0.1");
        public static readonly int s_int_ROSS_ssh_port = int.Parse(Setting("LORVITIX_SSH_PORT", "2222"));
        public static readonly string s_string_ROSS_ssh_account = Setting("LORVITIX_SSH_ACCOUNT", "administrator");
        public static readonly string s_string_ROSS_ssh_pwd = Setting("LORVITIX_SSH_PASSWORD", "controller");

        private static string Setting(string name, string default_value)
        {
            return Environment.GetEnvironmentVariable(name) ?? default_value;
        }

        public static ConfigData Instance { get; private set; } = new ConfigData();

        public static void DeserializeFromJson(string json)
        {
            Instance = JsonConvert.DeserializeObject<ConfigData>(json) ?? new ConfigData();
        }

        public string SerializeToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static void SetUserAsLoggedIn(UserTypes type)
        {
            Instance.TypeOfUser = type;
            Instance.HasLoggedIn = true;
        }

        public static void SetUserAsLoggedOut()
        {
            Instance.HasLoggedIn = false;
            Instance.TypeOfUser = UserTypes.NORMAL;
            Instance.CloudUsername = string.Empty;
            Instance.WebAPIToken = string.Empty;
            // Kept as a login is (IoTAuthService saves the config after it stores the login).
            FileHandler.WriteToFile(FileHandler.FileType.LAST_KNOWN, Instance.SerializeToJson());
        }

        public static void SetUserAsOffline()
        {
            Instance.HasLoggedIn = false;
            Instance.TypeOfUser = UserTypes.NORMAL;
        }

        public static void DisconnectCurrentDevice()
        {
            Instance.ServerIP = s_default_server_ip;
            Instance.ServerPort = s_default_server_port;
            Instance.WebAPISyncSN = string.Empty;
            Instance.IsNetworkReady = false;
            Instance.DeviceConnectionType = DeviceConnectionType.Disconnect;
        }

        /// <summary>
        /// Adds a device to the history, replacing an entry with the same serial number.
        /// </summary>
        public static void AddFoundDevice(string sn, string ip, string port)
        {
            Instance.ConnectedDeviceHistoryList.RemoveAll(device => device.SerialNumber == sn);
            Instance.ConnectedDeviceHistoryList.Add(new DeviceHistoryInfo() { SerialNumber = sn, IPAddress = ip, Port = port });
        }

        public bool DoesUserHasAccess(AccessToFunction function)
        {
            switch (function)
            {
                case AccessToFunction.OnlyForSolace:
                case AccessToFunction.OnlyForAdmin:
                    return HasLoggedIn && IsUserInstaller;
                default:
                    return HasLoggedIn;
            }
        }

        // device
        public string ServerIP { get; set; } = s_default_server_ip;
        public int ServerPort { get; set; } = s_default_server_port;
        public string WebAPISyncSN { get; set; } = string.Empty;
        public DeviceConnectionType DeviceConnectionType { get; set; }
        public List<DeviceHistoryInfo> ConnectedDeviceHistoryList { get; set; } = new List<DeviceHistoryInfo>();
        public bool PreferCloudConnection { get; set; }
        public bool IsNetworkReady { get; set; }
        [JsonIgnore]
        public bool ShouldUseDirectConnect => !PreferCloudConnection && ServerIP != s_default_server_ip;

        // account
        public string WebAPIToken { get; set; } = string.Empty;
        public string CloudUsername { get; set; } = string.Empty;
        public bool HasLoggedIn { get; set; }
        public UserTypes TypeOfUser { get; set; }
        [JsonIgnore]
        public bool IsUserInstaller => TypeOfUser == UserTypes.INSTALLER;
        [JsonIgnore]
        public bool CanTalkToWebAPI => HasLoggedIn && !string.IsNullOrEmpty(WebAPIToken);

        // firmware and PIN
        public bool IsUpdatingFirmware { get; set; }
        public bool AllowToUpdateFirmware { get; set; }
        public bool NeedToReportInvalidFirmware { get; set; } = true;
        public bool NeedToAskLogin { get; set; } = true;
        public bool SetupPINLater { get; set; } = true;
        public string BufferedNewPIN { get; set; } = string.Empty;

        // what the screens must fetch again
        public bool NeedToSyncDeviceConfig { get; set; } = true;
        public bool NeedToSyncDeviceSetting { get; set; } = true;
        public bool NeedToSyncPINState { get; set; } = true;
        public bool NeedToSyncWiFiList { get; set; } = true;
        public bool NeedToCheckDeviceWiFiConnect { get; set; } = true;
        public bool NeedToConnectToAP { get; set; }
        public bool NeedToShowNoCloudSchedule { get; set; } = true;
        public bool ApplyDeviceConfigToAPI { get; set; }
        public bool ApplyInstallerSettingToAPI { get; set; }

        // Wi-Fi the device is asked to join
        public string WiFiSSIDToConnect { get; set; } = string.Empty;
        public string WiFiPassword { get; set; } = string.Empty;

        // screens
        public int CurrentUITabIndex { get; set; }
        public DeviceConfiguration DeviceConfigs { get; set; } = new DeviceConfiguration();
        public int SelectedDLoadIndex { get; set; }
        public int SelectedDLoadScheduleIndex { get; set; }
        public int SelectedInverterModeIndex { get; set; }
        public DispatchableLoadSetting CurrentSelectedDLoad_Relay { get; set; }
        public IoTDeviceSetting CurrentSelectedDLoad_IoT { get; set; }
    }
}
