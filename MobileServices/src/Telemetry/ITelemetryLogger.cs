/*
 * Declares telemetry logging for events, exceptions and page views. Each kind has two overloads,
 * one taking a dictionary and one taking a params list of key/value tuples. It also exposes a set
 * of processors.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Services.Telemetry
{
    public interface ITelemetryLogger
    {
        void TrackEvent(string name, IDictionary<string, object> properties = null);
        void TrackEvent(string name, params (string key,object value)[] properties);
        void TrackException(Exception ex, IDictionary<string, object> properties = null);
        void TrackException(Exception ex, params (string key, object value)[] properties);
        void TrackPageView(string name, TimeSpan duration, IDictionary<string,object> properties = null);
        void TrackPageView(string name, TimeSpan duration, params (string key, object value)[] properties);

        /// <summary>
        /// Because this is a HashSet, a processor equal to one already in the set is kept only
        /// once.
        /// </summary>
        HashSet<ITelemetryProcessor> Processors { get; }
    }
}
