namespace SeldeNex.SocketConnections
{
    /// <summary>
    /// Command code of a message between the app and the device; it goes on the wire as a number.
    /// Names that mean the same request, reply or failure share one value.
    /// </summary>
    public enum SocketConnectionCMD
    {
        /// <summary>
        /// No valid reply: the default, and what every failed exchange returns.
        /// </summary>
        NotValid = 0,
        InvalidMessage = NotValid,
        Heartbeat_Fail = NotValid,
        INVALID = NotValid,
        Error = NotValid,
        FAIL = NotValid,
        NO_ERROR = NotValid,

        RequestSerialNumber = 1,
        RequestStatus = 2,
        GetSystemInfo_Req = RequestStatus,
        REQ_SYSTEM_STATUS = RequestStatus,
        SERVER_CONNTYPE_REQ_SYSTEMSTATUS = RequestStatus,
        GETTING_FUNCTION_AVAILABLE = RequestStatus,

        NoPIN = 3,
        IncorrectPIN = 4,
        PINError = 5,

        PING = 6,
        PONG = 7,

        REQUEST_INSTALLER_SETTING = 10,
        REQUEST_SETTING_INSTALLER = REQUEST_INSTALLER_SETTING,
        SERVER_CONNTYPE_REQ_SYSTEMSETTING = REQUEST_INSTALLER_SETTING,
        ApplyInstallerSettingCommand = 11,
        REQUEST_UPDATE_SETTING_INSTALLER = ApplyInstallerSettingCommand,
        ApplyInstallerSettingCommandAck = 12,

        GetDeviceConfiguration_Req = 20,
        GETTING_DEVICE_CONFIG = GetDeviceConfiguration_Req,
        SetDeviceConfiguration_Req = 21,
        SetDeviceConfiguration_Res_S = 22,

        GetWifiList = 30,
        SendingWiFiList = 31,
        SendingConnectWiFiRequest = 32,
        WiFiConnectSucceed = 33,
        GetExConfigs_Req = 34,

        SETTING_PASSWORD = 40,
        SETTED_PASSWORD = 41,
        PIN_VERIFICATION_REQUEST_SOCKET = 42,
        PIN_VERIFICATION_RESPOND_SOCKET = 43,
        PIN_ACTIVE_REQUEST_SOCKET = 44,
        PIN_ACTIVE_CONFIRM_SOCKET = 45,
        PIN_INACTIVE_REQUEST_SOCKET = 46,
        PIN_INACTIVE_CONFIRM_SOCKET = 47,

        CMD_Control_SyncTime = 50,
        CMD_Response_Success = 51,

        REQUEST_IOT_DEVICE_NAME = 60,
        REQUEST_UPDATE_IOT_DEVICE_NAME = 61
    }
}
