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

        /// <summary>
        /// GetHashCode is not overridden, so hash-based collections won't treat equal SSIDs as
        /// duplicates.
        /// </summary>
        public bool Equals(WifiDetailsDto other)
        {
            return other != null && SSID == other.SSID;
        }
    }
}
