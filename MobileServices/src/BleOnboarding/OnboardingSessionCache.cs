/*
 * Mutable IOnboardingSessionCache that stores an operation id, a BLE device, metadata, a start
 * time, an SSID and a password in plain properties.
 */
using System;

namespace Mobile.Services.BleOnboarding
{
    public class OnboardingSessionCache : IOnboardingSessionCache
	{
        public Guid OperationId { get ; set; }
        public BleAdvertisementDto ConnectedDevice { get; set; }
        public InverterMetadata Metadata { get; set; }
        public DateTime StartTime { get; set; }
        public string Ssid { get; set; }
        public string Password { get; set; }
    }
}
