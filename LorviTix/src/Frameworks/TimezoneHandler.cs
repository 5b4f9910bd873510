using System;

namespace LorviTix.Frameworks
{
    /// <summary>
    /// Time zone names as the device's controller (Windows) knows them.
    /// </summary>
    public static class TimezoneHandler
    {
        /// <summary>
        /// The Windows name of an IANA zone such as "Australia/Sydney"; a name that has none is
        /// returned as it is.
        /// </summary>
        public static string IanaToWindows(string ianaId)
        {
            return TimeZoneInfo.TryConvertIanaIdToWindowsId(ianaId, out string windowsId) ? windowsId : ianaId;
        }
    }
}
