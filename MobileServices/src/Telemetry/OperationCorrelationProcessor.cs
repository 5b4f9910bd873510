/*
 * Telemetry processor that adds one onboarding session id to every property set it processes, so
 * events from the same onboarding can be grouped.
 */
namespace Mobile.Services.Telemetry
{
    using System;
    using System.Collections.Generic;
    using ObviVex.App.Extensions;

    public class OperationCorrelationProcessor : ITelemetryProcessor
    {
        readonly Guid OnboardingSessionId;

        public OperationCorrelationProcessor(Guid onboardingSessionId)
        {
            OnboardingSessionId = onboardingSessionId;
        }

        public void Process(IDictionary<string, object> properties)
        {
            properties.TryAdd("OnboardingSessionId", OnboardingSessionId);
        }
    }
}
