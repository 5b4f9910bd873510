/*
 * Sends App Center analytics events and tracked errors after running every registered processor
 * over the event's properties. Tuple overloads become dictionaries, every path goes through
 * InitialiseProperties, and the result keeps only non-null values, turned into strings.
 */
namespace Mobile.Services.Telemetry
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.AppCenter.Analytics;
    using Microsoft.AppCenter.Crashes;

    public class TelemetryLogger : ITelemetryLogger
    {

        /// <summary>
        /// A HashSet, so a processor instance is registered at most once; its iteration order, and
        /// so the order processors run in, is not defined.
        /// </summary>
        public readonly HashSet<ITelemetryProcessor> TelemetryProcessors = new HashSet<ITelemetryProcessor>();

        public HashSet<ITelemetryProcessor> Processors => TelemetryProcessors;

        /// <summary>
        /// Processors change the caller's dictionary in place. A processor that throws is skipped,
        /// so the event is still sent.
        /// </summary>
        IDictionary<string, string> InitialiseProperties(IDictionary<string, object> properties)
        {
            properties = properties ?? new Dictionary<string, object>();

            foreach (var processor in Processors)
            {
                try
                {
                    processor.Process(properties);
                }
                catch
                {
                    // ignored
                }
            }

            // Entries with null values are dropped because ToString cannot run on them; for
            // example, {"A": 3, "B": null} gives {"A": "3"}.
            return properties
                .Where(pair => pair.Value != null)
                .ToDictionary(x => x.Key, x => x.Value.ToString());
        }


        public void TrackEvent(string name, params (string, object)[] properties)
        {
            TrackEvent(name, TupleToDictionary(properties));
        }

        public void TrackEvent(string name, IDictionary<string, object> properties = null)
        {
            Analytics.TrackEvent(name, InitialiseProperties(properties));
        }


        public void TrackException(System.Exception ex, params (string, object)[] properties)
        {
            TrackException(ex, TupleToDictionary(properties));
        }

        public void TrackException(System.Exception ex, IDictionary<string, object> properties = null)
        {
            Crashes.TrackError(ex, InitialiseProperties(properties));
        }


        public void TrackPageView(string name, System.TimeSpan duration, params (string, object)[] properties)
        {
            TrackPageView(name, duration, TupleToDictionary(properties));
        }

        public void TrackPageView(string name, System.TimeSpan duration, IDictionary<string, object> properties = null)
        {
            // Add throws if the caller already supplied Type, DurationS or DurationBucket.
            properties = properties ?? new Dictionary<string, object>();
            properties.Add("Type", "PageView");
            properties.Add("DurationS", duration.TotalSeconds);
            properties.Add("DurationBucket", TelemetryUtilities.BucketTimespan(duration));

            Analytics.TrackEvent(name, InitialiseProperties(properties));
        }

        static IDictionary<string, object> TupleToDictionary((string, object)[] properties)
        {
            // Duplicate keys among the tuples make ToDictionary throw.
            return properties.ToDictionary(x => x.Item1, x => x.Item2);
        }
    }
}
