/*
 * Parses time strings against a fixed list of exact formats and falls back to the current local
 * time when none matches.
 */
using SeldeNex.App.Exceptions;
using System;
using System.Globalization;

namespace SeldeNex.App.Framework.Commons
{
    public static class TimeFormatter
    {
        static readonly string[] s_strarray_acceptable_time_format = {
                "hh:mmtt",
                "h:mmtt",
                "yyyy-MM-dd",
                "HH:mm",
                "yyyy-MM-dd HH:mm",
                "yyyy-MM-dd HH:mm:ss",
                "dd/MM/yyyy"
            };

        public static DateTime ParseTime(string time)
        {
            try
            {
                // A null provider means the current culture supplies the tt designators. A
                // date-only string gives midnight, and a time-only string gets today's date.
                return DateTime.ParseExact(time, s_strarray_acceptable_time_format, null, DateTimeStyles.None);
            }
            catch (Exception e)
            {
                LowLevelExceptionHandler.HandleException(e, nameof(ParseTime), nameof(TimeFormatter), nameof(Commons));
                // A failed parse is logged, and its result cannot be told apart from a real
                // current time.
                return DateTime.Now;
            }
        }
    }
}
