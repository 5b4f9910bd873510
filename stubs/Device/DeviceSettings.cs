// Stands in for the device (inverter with its controller): the settings it starts with.
using System;
using System.Collections.Generic;

namespace Device
{
    /// <summary>
    /// What the device stand-in starts with. FromEnvironment reads each setting from an environment
    /// variable and keeps the default below when it is not set.
    /// </summary>
    public class DeviceSettings
    {
        /// <summary>LORVITIX_DEVICE_SERIAL: the inverter's serial number (RB prefix).</summary>
        public string SerialNumber { get; set; } = "RB000123";

        /// <summary>LORVITIX_DEVICE_PORT: the TCP port of the socket server (one of 18081-18084).</summary>
        public int Port { get; set; } = 18081;

        /// <summary>LORVITIX_DEVICE_WIFI: the Wi-Fi networks it sees, "SSID=password;SSID=password".</summary>
        public Dictionary<string, string> WiFiNetworks { get; set; } = ParseWiFi("HomeWiFi=sunshine42;Neighbour-5G=letmein99");

        /// <summary>LORVITIX_DEVICE_WIFI_JOINED: the network it is joined to (empty: none).</summary>
        public string JoinedWiFi { get; set; } = "HomeWiFi";

        /// <summary>LORVITIX_DEVICE_PIN: its PIN, 4 digits (empty: no PIN set).</summary>
        public string Pin { get; set; } = string.Empty;

        /// <summary>LORVITIX_DEVICE_FIRMWARE: the inverter firmware version.</summary>
        public string FirmwareVersion { get; set; } = "13015";

        /// <summary>LORVITIX_DEVICE_FIRMWARE_NEW: the version a firmware update installs.</summary>
        public string NewFirmwareVersion { get; set; } = "13020";

        /// <summary>LORVITIX_DEVICE_UPDATE_SECONDS: how long a firmware update runs.</summary>
        public int UpdateSeconds { get; set; } = 30;

        /// <summary>LORVITIX_DEVICE_PV_STRINGS: the number of PV strings (arrays), 1 or 2.</summary>
        public int PVStrings { get; set; } = 2;

        /// <summary>LORVITIX_DEVICE_TIMEZONE: the controller's time zone (a Windows id).</summary>
        public string TimeZone { get; set; } = "AUS Eastern Standard Time";

        public static DeviceSettings FromEnvironment()
        {
            var settings = new DeviceSettings();
            settings.SerialNumber = Setting("LORVITIX_DEVICE_SERIAL", settings.SerialNumber);
            settings.Port = int.Parse(Setting("LORVITIX_DEVICE_PORT", settings.Port.ToString()));
            string wifi = Environment.GetEnvironmentVariable("LORVITIX_DEVICE_WIFI");
            if (wifi != null)
            {
                settings.WiFiNetworks = ParseWiFi(wifi);
            }
            settings.JoinedWiFi = Setting("LORVITIX_DEVICE_WIFI_JOINED", settings.JoinedWiFi);
            settings.Pin = Setting("LORVITIX_DEVICE_PIN", settings.Pin);
            settings.FirmwareVersion = Setting("LORVITIX_DEVICE_FIRMWARE", settings.FirmwareVersion);
            settings.NewFirmwareVersion = Setting("LORVITIX_DEVICE_FIRMWARE_NEW", settings.NewFirmwareVersion);
            settings.UpdateSeconds = int.Parse(Setting("LORVITIX_DEVICE_UPDATE_SECONDS", settings.UpdateSeconds.ToString()));
            settings.TimeZone = Setting("LORVITIX_DEVICE_TIMEZONE", settings.TimeZone);
            settings.PVStrings = int.Parse(Setting("LORVITIX_DEVICE_PV_STRINGS", settings.PVStrings.ToString()));
            return settings;
        }

        private static string Setting(string name, string default_value)
        {
            return Environment.GetEnvironmentVariable(name) ?? default_value;
        }

        private static Dictionary<string, string> ParseWiFi(string text)
        {
            var networks = new Dictionary<string, string>();
            foreach (string pair in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int at = pair.IndexOf('=');
                if (at > 0)
                {
                    networks[pair.Substring(0, at)] = pair.Substring(at + 1);
                }
            }
            return networks;
        }
    }
}
