using SeldeNex;
using System;

namespace ObviVex.App.Framework.Commons
{
    /// <summary>
    /// Tells which settings and status values the connected device offers, from the last system
    /// status synced to it.
    /// </summary>
    public class CompatibilityHandler
    {
        public enum StatusCompatibleType
        {
            /// <summary>
            /// The status names the LAN the device is on.
            /// </summary>
            LAN_D0
        }

        /// <summary>
        /// Settings that only newer controller software takes; the screens use two names for the
        /// retrofit mode.
        /// </summary>
        public enum SettingCompatibleType
        {
            SETTING_QUICK_START,
            SETTING_RETROFIT_MODE,
            OffGridControl,
            Retrofit = SETTING_RETROFIT_MODE
        }

        /// <summary>
        /// The first controller version that takes every setting, as the country list counts it.
        /// </summary>
        private static readonly Version s_first_full_version = new Version(1, 5, 17, 0);

        public static CompatibilityHandler Instance { get; } = new CompatibilityHandler();

        private SystemStatus m_ssSystemInformation;

        public void SyncSystemInformation(SystemStatus status)
        {
            if (status != null)
            {
                m_ssSystemInformation = status;
            }
        }

        public bool CheckStatusCompability(StatusCompatibleType type)
        {
            return !string.IsNullOrEmpty(m_ssSystemInformation?.ConnectionStatus?.LANConnectionName);
        }

        public bool CheckSettingCompability(SettingCompatibleType type)
        {
            // The version text is normalized as the country list does, so "ROSS v1, 5, 18" reads 1.5.18.
            string software = m_ssSystemInformation?.OuijaBoard?.SoftwareVersion ?? string.Empty;
            return Version.TryParse(software.Replace("ROSS v", "").Replace(",", ".").Replace(" ", ""), out Version version)
                && version >= s_first_full_version;
        }

        /// <summary>
        /// The time stamp a changed device configuration carries, in the model's format.
        /// </summary>
        public string GetDateTimeUpdated_DeviceConfig()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
