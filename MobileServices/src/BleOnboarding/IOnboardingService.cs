/*
 * Declares the onboarding workflow that runs over Bluetooth: scanning for devices, reading
 * inverter metadata, listing Wi-Fi networks, sending Wi-Fi and IoT hub connection requests,
 * following status updates and asking for the device's local IP address. The device-specific calls
 * take a BleAdvertisementDto, the type that OnQuanotiaDeviceFound emits. Most of the results are
 * observables.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Services.BleOnboarding
{
    public interface IOnboardingService
    {
        IObservable<IEnumerable<InverterWifiAdapterDto>> GetAvailableWifiNetworksAsync(BleAdvertisementDto connectIntents, int protocolVersion);
        Task<InverterMetadata> GetInverterMetadataAsync(BleAdvertisementDto connectIntents, CancellationToken ct);
        IObservable<OnboardingStatusDto> GetUpdatesAsync(BleAdvertisementDto device);
        IObservable<OnboardingStatusDto> GetIoTUpdatesAsync(BleAdvertisementDto device);
        IObservable<BleAdvertisementDto> OnQuanotiaDeviceFound();
        Task ScanForQuanotiaDevicesAsync(CancellationToken cancellationToken = default(CancellationToken));
        IObservable<BleAdvertisementDto> SendIoTHubConnectionStringAsync(BleAdvertisementDto device, BleIoTHubConnectionRequestDto requestDto);
        IObservable<WifiConnectionRequestDto> SendOnboardRequestAsync(BleAdvertisementDto device, WifiConnectionRequestDto requestDto);
        IObservable<IPAddress> GetLocalIpAddressAsync(BleAdvertisementDto device);
        Task Disconnect();
        System.TimeSpan ScanTimeout();
    }
}
