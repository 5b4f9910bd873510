/*
 * Declares phone-side Wi-Fi steps for onboarding: joining a network, scanning for the device's
 * access point, reading the current SSID, and finding the device's address and port on the local
 * network from its serial number.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Mobile.Services.BleOnboarding
{
    public interface IWifiOnboardingService
    {
        IObservable<System.Reactive.Unit> ConnectToWifiOrThrow(string ssid, string password);
        IObservable<IEnumerable<WifiDetailsDto>> ScanForQuanotiaAp();
        bool TryGetCurrentSsid(out string ssid);
        IObservable<(IPAddress Ip, int Port)> GetLocalIpAddressViaPortScanAsync(string serialNumber);
    }
}
