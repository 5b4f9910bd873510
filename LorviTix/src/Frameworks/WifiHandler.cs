using Android.Content;
using Android.Net.Wifi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorviTix.Frameworks
{
    /// <summary>
    /// The phone's Wi-Fi: the network it is on, the networks it sees, and joining one.
    /// </summary>
    public static class WifiHandler
    {
        /// <summary>
        /// How long a join may take before it counts as failed.
        /// </summary>
        private static readonly TimeSpan s_connect_timeout = TimeSpan.FromSeconds(15);

        /// <summary>
        /// The SSID without Android's quotes, or an empty string when the phone is on no network.
        /// </summary>
        public static string GetCurrentWifiSSID(Context context)
        {
            var wifiManager = (WifiManager)context.GetSystemService(Context.WifiService);
            string ssid = wifiManager.IsWifiEnabled ? wifiManager.ConnectionInfo?.SSID : null;
            if (string.IsNullOrEmpty(ssid) || !ssid.StartsWith("\"") || ssid.Length < 2)
            {
                return string.Empty;
            }
            return ssid.Substring(1, ssid.Length - 2);
        }

        /// <summary>
        /// Scans and returns each SSID the phone sees once, strongest first.
        /// </summary>
        public static async Task<List<string>> GetAvailableWifiList(Context context)
        {
            var wifiManager = (WifiManager)context.GetSystemService(Context.WifiService);
            wifiManager.SetWifiEnabled(true);
            wifiManager.StartScan();
            await Task.Delay(1500);
            return wifiManager.ScanResults
                .Where(result => !string.IsNullOrEmpty(result.Ssid))
                .OrderByDescending(result => result.Level)
                .Select(result => result.Ssid)
                .Distinct()
                .ToList();
        }

        public static Task<bool> ConnectToWifi(Context context, string ssid, string pwd)
        {
            return ConnectToWifi(context, ssid, pwd, CancellationToken.None);
        }

        /// <summary>
        /// Joins the network with the password and waits until the phone is on it; false when it
        /// doesn't get there in time.
        /// </summary>
        public static async Task<bool> ConnectToWifi(Context context, string ssid, string pwd, CancellationToken ct)
        {
            var wifiManager = (WifiManager)context.GetSystemService(Context.WifiService);
            wifiManager.SetWifiEnabled(true);

            int network_id = wifiManager.AddNetwork(new WifiConfiguration()
            {
                Ssid = $"\"{ssid}\"",
                PreSharedKey = $"\"{pwd}\""
            });
            wifiManager.Disconnect();
            wifiManager.EnableNetwork(network_id, true);
            wifiManager.Reconnect();

            var deadline = DateTime.UtcNow + s_connect_timeout;
            while (DateTime.UtcNow < deadline)
            {
                if (GetCurrentWifiSSID(context) == ssid)
                {
                    return true;
                }
                await Task.Delay(500, ct);
            }
            return false;
        }
    }
}
