/*
 * Wraps a sequence of InverterWifiAdapterDto entries as AvailableAdapters, which stays null until
 * it is set.
 */
using System.Collections.Generic;

namespace Mobile.Services.BleOnboarding
{
    public class OnboardingRequestPayload
    {
        public IEnumerable<InverterWifiAdapterDto> AvailableAdapters { get; set; }
    }
}
