/*
 * Holds the state of one onboarding session as settable properties: an operation id, the connected
 * device, inverter metadata, the start time and Wi-Fi credentials.
 */
using System;

namespace Mobile.Services.BleOnboarding
{
    public interface IOnboardingSessionCache
    {
        Guid OperationId { get; set; }
        BleAdvertisementDto ConnectedDevice { get; set; }
        InverterMetadata Metadata { get; set; }
        DateTime StartTime { get; set; }
        string Ssid { get; set; }
        string Password { get; set; }
    }
}
