/*
 * Receives a telemetry property dictionary. Process returns nothing, so any change it makes to the
 * properties is made in that dictionary itself.
 */
using System.Collections.Generic;

namespace Mobile.Services.Telemetry
{
    public interface ITelemetryProcessor
    {
        void Process(IDictionary<string, object> properties);
    }
}
