/*
 * Wraps WiFi joining, access-point scanning and LAN device discovery in observables.
 * ConnectToWifiOrThrow turns a false connect result into an error. ScanForQuanotiaAp polls the
 * WiFi manager in three timed batches and keeps networks whose SSID starts with a fixed prefix.
 * GetLocalIpAddressViaPortScanAsync parses each discovered host string into serial, IP and port,
 * and yields the first result whose serial matches. TryGetCurrentSsid reads the current connection
 * and unwraps its SSID.
 */
using System;
using System.Reactive.Linq;
using System.Reactive;
using System.Text.RegularExpressions;
using LorviTix.Frameworks;
using SeldeNex.App.Framework.Network;
using Android.Net.Wifi;
using System.Collections.Generic;
using System.Linq;
using Mobile.Services.BleOnboarding;
using Android.Content;
using System.Net;

namespace LorviTix.Utilities
{
    public class WifiOnboardingService : IWifiOnboardingService
    {
        const string QuanotiaDeviceApPrefix = "Quanotia_";

        readonly Android.App.Activity CurrentActivity;
        readonly Regex QualifiedHostNameFormat = new Regex(@"(?<SerialNumber>[a-zA-Z0-9]*)@(?<IpAddress>[0-9.]*):(?<Port>[0-9]*)", RegexOptions.Compiled);

        public WifiOnboardingService(Android.App.Activity context)
        {
            CurrentActivity = context;
        }

        public IObservable<Unit> ConnectToWifiOrThrow(string ssid, string password)
        {
            // FromAsync passes a token that is cancelled when the subscriber unsubscribes. A false
            // result becomes OnError, so a failed join never produces a value.
            return Observable.FromAsync<Unit>(async (ct) =>
            {
                var isConnected = await WifiHandler.ConnectToWifi(CurrentActivity, ssid, password, ct);

                if (!isConnected)
                {
                    throw new Exception($"Connecting to WiFi {ssid} failed.");
                }

                return Unit.Default;
            });
        }

        public IObservable<(IPAddress Ip, int Port)> GetLocalIpAddressViaPortScanAsync(string serialNumber)
        {
            return Observable.Create<string>(async (observer, ct) =>
                {
                    // CancelBroadcast is called before the scan starts and again from the
                    // unsubscribe action.
                    DevicePairingHandler.CancelBroadcast();
                    await DevicePairingHandler.ScanDevicesInLAN(result =>
                    {
                        observer.OnNext(result);
                    }, e =>
                    {
                        observer.OnError(e);
                    }, ct);


                    // Completes only after ScanDevicesInLAN returns. If no serial has matched by
                    // then, the sequence ends empty.
                    observer.OnCompleted();

                    return () =>
                    {
                        DevicePairingHandler.CancelBroadcast();
                    };
                })
                .Select(hostname =>
                {
                    // A hostname that does not match leaves the groups empty; IPAddress.Parse then
                    // throws, which ends the sequence with an error.
                    var groups = QualifiedHostNameFormat.Match(hostname).Groups;
                    return (SerialNumber: groups["SerialNumber"].Value, IpAddress: IPAddress.Parse(groups["IpAddress"].Value), Port: int.Parse(groups["Port"].Value));
                })
                .Where(result => result.SerialNumber == serialNumber)
                .Take(1)
                .Select(result => (result.IpAddress, result.Port));
        }

        public bool IsQuanotiaAccessPoint(string ssid)
        {
            // Leading and trailing spaces are trimmed before the case-sensitive prefix check; a
            // null ssid throws.
            return ssid.Trim().StartsWith(QuanotiaDeviceApPrefix);
        }

        public IObservable<IEnumerable<WifiDetailsDto>> ScanForQuanotiaAp()
        {
            return ScanForWifiAccessPoints()
                .Select(wifi => wifi.Where(x => IsQuanotiaAccessPoint(x.SSID)));
        }

        public bool TryGetCurrentSsid(out string ssid)
        {
            var wifiManager = (WifiManager)CurrentActivity.GetSystemService(Context.WifiService);
            // Connected means WiFi is on and an SSID is reported, even when that SSID is too short
            // to unwrap below.
            var isConnected = wifiManager.IsWifiEnabled && wifiManager.ConnectionInfo?.SSID != null;

            // Drops the first and last character: a reported value of Lab wrapped in quotes, five
            // characters long, becomes Lab. The length check keeps at least one character between
            // the two that are dropped.
            if (!string.IsNullOrWhiteSpace(wifiManager.ConnectionInfo?.SSID) && wifiManager.ConnectionInfo?.SSID.Length >= 3)
            {
                ssid = wifiManager.ConnectionInfo?.SSID.Substring(1, wifiManager.ConnectionInfo.SSID.Length - 2);
                return isConnected;
            }

            ssid = null;
            return isConnected;
        }

        IObservable<IEnumerable<WifiDetailsDto>> ScanForWifiAccessPoints()
        {
            var wifiManager = (WifiManager)CurrentActivity.GetSystemService(Context.WifiService);

            // If WiFi cannot be switched on, the scan yields an empty sequence rather than an
            // error.
            if (!wifiManager.SetWifiEnabled(true))
            {
                return Observable.Empty<IEnumerable<WifiDetailsDto>>();
            }

            return Observable.Create<IEnumerable<WifiDetailsDto>>(async (observer, cts) =>
            {
                // Each pass starts a scan, waits 1.5 s, then emits whatever results the manager
                // holds. Take(3) ends after three batches, about 4.5 s, and cancels the token so
                // the loop stops.
                while (!cts.IsCancellationRequested)
                {
                    wifiManager.StartScan();
                    await System.Threading.Tasks.Task.Delay(System.TimeSpan.FromMilliseconds(1500), cts);
                    var results = wifiManager.ScanResults.Select(ToDto).ToList();
                    observer.OnNext(results);
                }
            })
           .Take(3);
        }

        /// <summary>
        /// Keeps only the SSID, the signal level and the capabilities string of each scan result.
        /// </summary>
        WifiDetailsDto ToDto(ScanResult x)
        {
            return new WifiDetailsDto
            {
                SSID = x.Ssid,
                RSSI = x.Level,
                Capabilities = x.Capabilities
            };
        }
    }
}
