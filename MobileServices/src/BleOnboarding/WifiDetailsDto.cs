/*
 * Holds one Wi-Fi scan result; equality and hashing use SSID alone, so hash sets or Distinct keep
 * one entry per network name.
 */
using System;

namespace Mobile.Services.BleOnboarding
{
    /// <summary>
    /// Equality compares SSID only.
    /// </summary>
    public class WifiDetailsDto :IEquatable<WifiDetailsDto>
    {
        public string Capabilities { get; set; }

        public int RSSI { get; set; }

        public string SSID { get; set; }

        public bool Equals(WifiDetailsDto other)
        {
            return other != null && SSID == other.SSID;
        }

        public override bool Equals(object obj) => Equals(obj as WifiDetailsDto);

        /// <summary>
        /// A null SSID hashes to 0, consistent with Equals treating two null SSIDs as equal.
        /// </summary>
        public override int GetHashCode() => SSID?.GetHashCode() ?? 0;
    }
}
