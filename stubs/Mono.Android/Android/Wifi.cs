// Stands in for Android (Mono.Android): the phone's Wi-Fi radio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net.Wifi
{
    /// <summary>
    /// The networks the phone sees and their passwords come from ANDROID_WIFI_NETWORKS
    /// ("ssid:password:level,..."); at start the phone is joined to the first. Joining another
    /// succeeds only with its password.
    /// </summary>
    public class WifiManager : Java.Lang.Object
    {
        internal const string DefaultNetworks = "HomeWiFi:sunshine42:-45,Quanotia_0001:quanotia123:-60";

        internal static readonly WifiManager Instance = new WifiManager();

        readonly object m_lock = new object();
        readonly List<(string Ssid, string Password, int Level)> m_networks = new List<(string, string, int)>();
        readonly List<WifiConfiguration> m_configured = new List<WifiConfiguration>();
        string m_joined;
        bool m_enabled = true;

        WifiManager()
        {
            var setting = Environment.GetEnvironmentVariable("ANDROID_WIFI_NETWORKS");
            foreach (var entry in (string.IsNullOrWhiteSpace(setting) ? DefaultNetworks : setting).Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Split(':');
                int level;
                m_networks.Add((parts[0].Trim(), parts.Length > 1 ? parts[1] : "", parts.Length > 2 && int.TryParse(parts[2], out level) ? level : -50));
            }
            m_joined = m_networks.Select(n => n.Ssid).FirstOrDefault();
        }

        public bool IsWifiEnabled
        {
            get { lock (m_lock) return m_enabled; }
        }

        /// <summary>SSID in quotes, as Android shows it; "&lt;unknown ssid&gt;" when not joined.</summary>
        public WifiInfo ConnectionInfo
        {
            get
            {
                lock (m_lock)
                {
                    return new WifiInfo(m_enabled && m_joined != null ? "\"" + m_joined + "\"" : "<unknown ssid>");
                }
            }
        }

        public IList<ScanResult> ScanResults
        {
            get
            {
                lock (m_lock)
                {
                    return m_enabled ? m_networks.Select(n => new ScanResult(n.Ssid, n.Level, n.Password.Length > 0 ? "[WPA2-PSK-CCMP][ESS]" : "[ESS]")).ToList() : new List<ScanResult>();
                }
            }
        }

        public bool SetWifiEnabled(bool enabled)
        {
            lock (m_lock)
            {
                m_enabled = enabled;
                return true;
            }
        }

        /// <summary>
        /// Only reports whether Wi-Fi is on. Unlike Android, which starts a scan that finishes
        /// later, no scan runs here, and ScanResults always lists the configured networks.
        /// </summary>
        public bool StartScan()
        {
            return IsWifiEnabled;
        }

        /// <summary>Returns the new network id.</summary>
        public int AddNetwork(WifiConfiguration config)
        {
            lock (m_lock)
            {
                m_configured.Add(config);
                config.NetworkId = m_configured.Count - 1;
                return config.NetworkId;
            }
        }

        /// <summary>Joins the network if it is in range and the configured password is its password.</summary>
        public bool EnableNetwork(int netId, bool attemptConnect)
        {
            lock (m_lock)
            {
                if (netId < 0 || netId >= m_configured.Count)
                {
                    return false;
                }
                // The join is decided at once, inside this call, and a wrong password or an
                // unknown SSID also drops the current network. Android only starts connecting here
                // and the outcome arrives later.
                if (attemptConnect && m_enabled)
                {
                    var config = m_configured[netId];
                    var ssid = Unquote(config.Ssid);
                    var key = Unquote(config.PreSharedKey) ?? "";
                    var network = m_networks.FirstOrDefault(n => n.Ssid == ssid);
                    m_joined = network.Ssid != null && network.Password == key ? ssid : null;
                }
                return true;
            }
        }

        public bool Disconnect()
        {
            lock (m_lock)
            {
                m_joined = null;
                return true;
            }
        }

        /// <summary>
        /// Does nothing here, unlike Android, which reconnects to the current access point, so a
        /// Disconnect cannot be undone through this call.
        /// </summary>
        public bool Reconnect()
        {
            return true;
        }

        static string Unquote(string text)
        {
            return text != null && text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;
        }
    }

    public class WifiInfo : Java.Lang.Object
    {
        internal WifiInfo(string ssid)
        {
            SSID = ssid;
        }

        public string SSID { get; }
    }

    public class ScanResult : Java.Lang.Object
    {
        internal ScanResult(string ssid, int level, string capabilities)
        {
            Ssid = ssid;
            Level = level;
            Capabilities = capabilities;
        }

        public string Ssid { get; }

        public int Level { get; }

        public string Capabilities { get; }
    }

    /// <summary>SSID and PreSharedKey are given in quotes, as Android expects.</summary>
    public class WifiConfiguration : Java.Lang.Object
    {
        public string Ssid { get; set; }

        public string PreSharedKey { get; set; }

        public int NetworkId { get; set; } = -1;
    }
}
