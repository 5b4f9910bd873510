/*
 * Maps a duration to a coarse label for telemetry. Each label names an exclusive upper bound, and
 * the bounds are checked from shortest to longest.
 */
namespace Mobile.Services.Telemetry
{
    using System;

    public static class TelemetryUtilities
    {
        public static string BucketTimespan(System.TimeSpan duration)
        {
            // The first bound the duration falls below wins: 45 seconds gives "<1min", exactly 10
            // seconds gives "<15sec", and any negative duration gives "<10sec".
            if (duration < System.TimeSpan.FromSeconds(10)) return "<10sec";
            if (duration < System.TimeSpan.FromSeconds(15)) return "<15sec";
            if (duration < System.TimeSpan.FromSeconds(30)) return "<30sec";
            if (duration < System.TimeSpan.FromMinutes(1)) return "<1min";
            if (duration < System.TimeSpan.FromMinutes(5)) return "<5min";
            if (duration < System.TimeSpan.FromMinutes(10)) return "<10min";
            if (duration < System.TimeSpan.FromMinutes(15)) return "<15min";
            if (duration < System.TimeSpan.FromMinutes(30)) return "<30min";
            if (duration < System.TimeSpan.FromMinutes(60)) return "<1hour";
            if (duration < System.TimeSpan.FromHours(2)) return "<2hour";
            if (duration < System.TimeSpan.FromHours(4)) return "<4hour";
            if (duration < System.TimeSpan.FromHours(6)) return "<6hour";
            return ">=6hour";
        }
    }
}
