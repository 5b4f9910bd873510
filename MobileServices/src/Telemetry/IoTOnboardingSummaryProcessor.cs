/*
 * Telemetry processor that records whether IoT onboarding succeeded, the error when it did not,
 * and how long onboarding took, both as a bucket label and in seconds.
 */
namespace Mobile.Services.Telemetry
{
    using System;
    using System.Collections.Generic;
    using ObviVex.App.Extensions;

    public class IoTOnboardingSummaryProcessor : ITelemetryProcessor
    {
        readonly bool WasSuccessful;

        readonly Exception Error;

        TimeSpan OnboardingDuration;

        public IoTOnboardingSummaryProcessor(DateTime startTime, bool wasSuccessful, Exception error)
        {
            WasSuccessful = wasSuccessful;
            Error = error;
            // The duration is fixed at construction and measured against UtcNow, so startTime must
            // be UTC, because DateTime subtraction ignores Kind.
            OnboardingDuration = DateTime.UtcNow.Subtract(startTime);
        }

        public void Process(IDictionary<string, object> properties)
        {
            properties.TryAdd("IoTOnboardingSuccessful", WasSuccessful);
            // Null parts become empty text; with no error at all, the value is " -> ".
            if (!WasSuccessful) { properties.TryAdd("IoTOnboardingError", $"{Error?.Message} -> {Error?.InnerException?.Message}"); }
            properties.TryAdd("OnboardingDuration", TelemetryUtilities.BucketTimespan(OnboardingDuration));
            properties.TryAdd("OnboardingDurationS", OnboardingDuration.TotalSeconds);
        }
    }
}
