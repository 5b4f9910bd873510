/*
 * Runs inverter onboarding over BLE: each public operation builds a chain that gets the inverter
 * status service (connecting on subscription), looks up one characteristic, and then reads or
 * writes it. Reads are turned into DTOs here: the Wi-Fi list is parsed by protocol version after
 * truncated JSON is repaired, the onboarding status is polled as a 32-bit code, and the metadata
 * read derives a protocol number of 0 or 1, the same values that GetAvailableWifiNetworksAsync
 * takes. Writes send request DTOs as compact UTF-8 JSON without response. The injected BLE service
 * is the only state, and nothing is cached between calls, so each subscription looks up the
 * service and characteristic again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ObviVex.App.Extensions;
using Newtonsoft.Json;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace Mobile.Services.BleOnboarding
{
    /// <summary>
    /// Runs inverter setup over BLE; every read and write uses characteristics of the single
    /// inverter status service.
    /// </summary>
    public class BleOnboardingService : IOnboardingService
    {
        /// <summary>
        /// All BLE traffic goes through this service, which reuses an existing connection for a
        /// device rather than opening a second one.
        /// </summary>
        private readonly IBluetoothLeService bluetoothLeService;

        /// <summary>
        /// Every characteristic below is looked up under the service at InverterStatusServiceUuid,
        /// which is also the scan filter.
        /// </summary>
        static readonly Guid InverterStatusCharacteristicUuid = Guid.Parse("720BD6A4-5085-4CE7-AEE7-3644DBA6E5DC");
        static readonly Guid InverterStatusServiceUuid = Guid.Parse("3B8D9532-ABD4-4F22-B1A5-717589EE84CB");
        static readonly Guid IoTHubConnRequestCharacteristicUuid = Guid.Parse("2C4F41FF-9788-41AD-A891-ABE3A07984CF");
        static readonly Guid KeepAliveCharacteristicUuid = Guid.Parse("A288134F-AAF4-4260-8C83-13B4BD7359B9");
        static readonly Guid LocalIpAddressUuid = Guid.Parse("70BD30BB-5299-4C1E-A16D-650CB763F82A");
        static readonly Guid OnboardingRequestCharacteristicUuid = Guid.Parse("AC316D7E-8ADB-4D78-A7F8-DF628DB2CFFC");

        /// <summary>
        /// Guid.Parse ignores case, so the lower-case form is read the same as the others.
        /// </summary>
        static readonly Guid OnboardingStatusCharacteristicUuid =
            Guid.Parse("caec2ebc-e1d9-11e6-bf01-fe55135034f2");

        static readonly Guid ProtocolVersionUuid = Guid.Parse("951A87A5-5DE0-4A06-B846-871B0C0CCAEF");
        static readonly Guid RossVersionUuid = Guid.Parse("0E531536-1FA2-4867-AD78-DFD4949731DF");

        public BleOnboardingService(IBluetoothLeService service)
        {
            this.bluetoothLeService = service;
        }

        /// <summary>
        /// Disconnects every device the adapter holds, not only the inverter used by the calls
        /// below.
        /// </summary>
        public async Task Disconnect()
        {
            await bluetoothLeService.DisconnectAll();
        }

        /// <summary>
        /// Because GetServiceAsync defers its work until subscription, each resubscription by the
        /// retry connects, looks up and reads again from the start. A parse exception thrown inside
        /// Select ends the sequence with an error in the same way that a BLE failure does.
        /// </summary>
        public IObservable<IEnumerable<InverterWifiAdapterDto>> GetAvailableWifiNetworksAsync(BleAdvertisementDto connectIntents, int protocolVersion)
        {
            // Up to five retries, 50 ms apart, cover connection or parse failures while reading
            // the list.
            return
                bluetoothLeService
                    .GetServiceAsync(connectIntents, InverterStatusServiceUuid)
                    // Short delay for stability between getting the service and its characteristics
                    .Delay(TimeSpan.FromMilliseconds(50))
                    .SelectMany(service =>
                    {
                        return bluetoothLeService
                            .GetCharacteristicAsync(service, InverterStatusCharacteristicUuid);
                    })
                    .SelectMany(c =>
                    {
                        return bluetoothLeService
                            .ReadCharacteristicAsync(c);
                    }).Select(bytes => MapToInverterStatusDto(bytes, protocolVersion))
                    .RetryWith(null, 5, _ => TimeSpan.FromMilliseconds(50));
        }


        /// <summary>
        /// The two reads are independent, and each opens its own chain, so the device is looked up
        /// again for the second read.
        /// </summary>
        public async Task<InverterMetadata> GetInverterMetadataAsync(BleAdvertisementDto device, CancellationToken ct)
        {
            var metadata = new InverterMetadata();
            // A failed firmware version read is swallowed and leaves ROSSVersion null.
            try
            {
                var rossVersion = await bluetoothLeService.GetServiceAsync(device, InverterStatusServiceUuid)
                    .SelectMany(service =>
                    {
                        return bluetoothLeService.GetCharacteristicAsync(service, RossVersionUuid);
                    })
                    .SelectMany(c =>
                    {
                        return bluetoothLeService.ReadCharacteristicAsync(c);
                    }).Select(bytes => MapToRossVersion(bytes))
                    .ToTask(ct);

                metadata.ROSSVersion = rossVersion;
            }
            catch (Exception e)
            {
            }

            // This block fails on a BLE error or on text that MapToProtocolVersion cannot parse,
            // and the catch then derives the number from the firmware version read above.
            try
            {
                var protocol = await bluetoothLeService.GetServiceAsync(device, InverterStatusServiceUuid)
                    .SelectMany(service =>
                    {
                        return bluetoothLeService.GetCharacteristicAsync(service, ProtocolVersionUuid);
                    })
                    .SelectMany(c =>
                    {
                        return bluetoothLeService.ReadCharacteristicAsync(c);
                    }).Select(bytes => MapToProtocolVersion(bytes))
                    .ToTask(ct);
                metadata.BleProtocolVersion = protocol;
            }
            catch (Exception e)
            {
                if (Version.TryParse(metadata.ROSSVersion, out var rv))
                {
                    var cutOff = Version.Parse("1.5.16.0");

                    metadata.BleProtocolVersion = rv >= cutOff ? 1 : 0;
                }
                else
                {
                    metadata.BleProtocolVersion = 0;
                }
            }


            return metadata;
        }


        /// <summary>
        /// Returns the same polling stream as GetUpdatesAsync, so IoT progress and Wi-Fi onboarding
        /// progress share one status characteristic.
        /// </summary>
        public IObservable<OnboardingStatusDto> GetIoTUpdatesAsync(BleAdvertisementDto device)
        {
            return GetUpdatesAsync(device);
        }

        public IObservable<IPAddress> GetLocalIpAddressAsync(BleAdvertisementDto device)
        {
            return bluetoothLeService
                .GetServiceAsync(device, InverterStatusServiceUuid)
                .SelectMany(service => { return bluetoothLeService.GetCharacteristicAsync(service, LocalIpAddressUuid); })
                .SelectMany(c => { return bluetoothLeService.ReadCharacteristicAsync(c); })
                .Select(bytes => IPAddress.Parse(Encoding.UTF8.GetString(bytes, 0, bytes.Length)))
                .Take(1);
        }

        /// <summary>
        /// Failed reads are turned into nulls and dropped, so the retry only sees errors from
        /// connecting, lookup or mapping. For example, a status shorter than four bytes makes the
        /// mapping throw, and the retry then restarts from the service step.
        /// </summary>
        public IObservable<OnboardingStatusDto> GetUpdatesAsync(BleAdvertisementDto device)
        {
            return bluetoothLeService
                .GetServiceAsync(device, InverterStatusServiceUuid)
                .SelectMany(service =>
                {
                    return bluetoothLeService.GetCharacteristicAsync(service, OnboardingStatusCharacteristicUuid);
                })
                .SelectMany(c =>
                {
                    // Reads straight away and then every 3 seconds until unsubscribed; a failed
                    // read gives null, which is dropped so polling continues.
                    return Observable
                        .Interval(TimeSpan.FromSeconds(3))
                        .StartWith(0L)
                        .SelectMany(_ => { return ReadCharacteristicOrNull(c); })
                        .Where(bytes => bytes != null);
                })
                .Select(MapToOnboardingStatusDto)
                .RetryWith(null, 3, _ => TimeSpan.FromMilliseconds(50));
        }

        /// <summary>
        /// DeviceDiscovered is a shared hot stream, so a subscriber only sees advertisements that
        /// arrive after it subscribes. It should subscribe before ScanForQuanotiaDevicesAsync
        /// starts the scan.
        /// </summary>
        public IObservable<BleAdvertisementDto> OnQuanotiaDeviceFound()
        {
            // Devices with no name are ignored.
            return bluetoothLeService.DeviceDiscovered.Where(d => !string.IsNullOrEmpty(d.Name)).Select(device =>
            {
                return new BleAdvertisementDto(device.Name, device.Rssi, device.Id);
            });
        }

        /// <summary>
        /// StartScan does nothing while a scan is running, so stopping first is what lets the new
        /// timeout and filter apply. If the token is cancelled, Task.Delay faults, and the await
        /// throws TaskCanceledException.
        /// </summary>
        public async Task ScanForQuanotiaDevicesAsync(CancellationToken cancellationToken = new CancellationToken())
        {
            await StopScanningAsync();

            // Completes after the full scan timeout even if the scan call returns sooner.
            await Task.WhenAll(
                bluetoothLeService.StartScan(ScanTimeout(), cancellationToken, InverterStatusServiceUuid),
                Task.Delay(ScanTimeout(), cancellationToken)
            );
        }

        /// <summary>
        /// The same five seconds serves as the adapter's scan timeout and as the minimum wait in
        /// ScanForQuanotiaDevicesAsync.
        /// </summary>
        public TimeSpan ScanTimeout()
        {
            return TimeSpan.FromSeconds(5);
        }

        /// <summary>
        /// The result selector drops the write's bool and emits the device once per completed
        /// write, so a caller can chain the next step for that device.
        /// </summary>
        public IObservable<BleAdvertisementDto> SendIoTHubConnectionStringAsync(BleAdvertisementDto device, BleIoTHubConnectionRequestDto requestDto)
        {
            return bluetoothLeService
                .GetServiceAsync(device, InverterStatusServiceUuid)
                .SelectMany(service =>
                {
                    return bluetoothLeService.GetCharacteristicAsync(service, IoTHubConnRequestCharacteristicUuid);
                })
                .SelectMany(characteristic =>
                {
                    // Nothing here splits the payload, so the whole JSON text goes out in a single
                    // write-without-response.
                    var requestText = JsonConvert.SerializeObject(requestDto,
                        Formatting.None);
                    var messageBytes = Encoding.UTF8.GetBytes(requestText);

                    return bluetoothLeService.WriteWithoutResponseAsync(characteristic, messageBytes);
                }, (_, __) => device);
        }

        /// <summary>
        /// Same write pattern as the IoT request, but it emits the request DTO that was sent rather
        /// than the device.
        /// </summary>
        public IObservable<WifiConnectionRequestDto> SendOnboardRequestAsync(BleAdvertisementDto device, WifiConnectionRequestDto requestDto)
        {
            return bluetoothLeService
                .GetServiceAsync(device, InverterStatusServiceUuid)
                .SelectMany(service =>
                {
                    return bluetoothLeService.GetCharacteristicAsync(service, OnboardingRequestCharacteristicUuid);
                })
                .SelectMany(characteristic =>
                {
                    var requestText = JsonConvert.SerializeObject(requestDto,
                        Formatting.None);
                    var messageBytes = Encoding.UTF8.GetBytes(requestText);

                    return bluetoothLeService.WriteWithoutResponseAsync(characteristic, messageBytes);
                }, (_, __) => requestDto);
        }

        /// <summary>
        /// Protocol 1 selects the array parser; any other value falls back to version 0.
        /// </summary>
        private static Func<string, IEnumerable<InverterWifiAdapterDto>> GetWifiListParserFromProtcolVersion(int protocolVersion)
        {
            // Protocol 2 or a negative value gets the version 0 parser, the same as protocol 0.
            if (protocolVersion == 1)
            {
                return Version1WifiListParsingStrategy;
            }
            else
            {
                return Version0WifiListParsingStrategy;
            }
        }

        private static IEnumerable<InverterWifiAdapterDto> MapToInverterStatusDto(byte[] inverterStatus, int protocolVersion)
        {
            var stringRepr = Encoding.UTF8.GetString(inverterStatus, 0, inverterStatus.Length);

            var parser = GetWifiListParserFromProtcolVersion(protocolVersion);

            try
            {
                // Version 1 returns a deferred Select, but deserialisation has already run by this
                // point, so a JSON error is still caught here.
                return parser.Invoke(stringRepr);
            }
            catch (JsonSerializationException e)
            {
                // Force retry
                var nextIdx = protocolVersion == 0 ? 1 : 0;
                parser = GetWifiListParserFromProtcolVersion(nextIdx);

                return parser.Invoke(stringRepr);
            }
        }

        /// <summary>
        /// On little-endian hardware the array is used as-is, and bytes after the first four are
        /// ignored. For example, 02 00 00 00 gives status 2.
        /// </summary>
        private static OnboardingStatusDto MapToOnboardingStatusDto(byte[] onboardingStatus)
        {
            var orderedOnboardingStatus = onboardingStatus;
            // BitConverter reads in the machine's byte order, and the status is treated as
            // little-endian.
            if (!BitConverter.IsLittleEndian)
                orderedOnboardingStatus = onboardingStatus.Take(4).Reverse().ToArray();
            // Needs at least four bytes, or ToInt32 throws.
            var statusCode = BitConverter.ToInt32(orderedOnboardingStatus, 0);

            // The cast does not check the value, so an unknown code becomes an enum value with no
            // name rather than an error.
            return new OnboardingStatusDto { StatusCode = (QuanotiaBluetoothResponseTypes)statusCode };
        }

        private static string MapToRossVersion(byte[] rossVersion)
        {
            // The text is returned untrimmed, so any padding the device sends reaches
            // Version.TryParse unchanged.
            return Encoding.UTF8.GetString(rossVersion, 0, rossVersion.Length);
        }

        /// <summary>
        /// Parses JSON where the then string-based array it contains can potentially be truncated.
        /// Why: BLE MTU's are limited to 256 bytes, and the Inverter does not split a JSON payload, so we must account for this.
        /// </summary>
        private static string NormalisePotentiallyTruncatedJsonArray(string stringRepr)
        {
            // Closes a cut-off string array; ["a","b becomes ["a","b"] and ["a", becomes ["a",].
            if (!stringRepr.EndsWith("]"))
            {
                // A trailing quote is taken as closing the last element. A trailing comma leaves
                // ["a",], which Json.NET accepts.
                if (stringRepr.EndsWith("\"") || stringRepr.EndsWith(","))
                {
                    stringRepr += "]";
                }
                else
                {
                    stringRepr += @""""; // double quote char
                    stringRepr += "]";
                }
            }

            return stringRepr;
        }

        /// <summary>
        /// Parses JSON where the then string-based array it contains can potentially be truncated.
        /// Why: BLE MTU's are limited to 256 bytes, and the Inverter does not split a JSON payload, so we must account for this.
        /// </summary>
        private static string NormalisePotentiallyTruncatedJsonObject(string stringRepr)
        {
            // Closes a cut-off version 0 object by assuming it ends inside the adapter array;
            // {"AvailableAdapters":[{"Ssid":"x becomes {"AvailableAdapters":[{"Ssid":"x"}]}.
            if (!stringRepr.EndsWith("}"))
            {
                // As with the array case, this relies on Json.NET accepting a trailing comma
                // before the appended closing brace.
                if (stringRepr.EndsWith("\"") || stringRepr.EndsWith(","))
                {
                    stringRepr += "}]}"; // hacky but should always validate
                }
                else
                {
                    stringRepr += @""""; // double quote char
                    stringRepr += "}]}";
                }
            }

            return stringRepr;
        }

        /// <summary>
        /// The version 0 payload is an object, and only its AvailableAdapters collection is
        /// returned.
        /// </summary>
        private static IEnumerable<InverterWifiAdapterDto> Version0WifiListParsingStrategy(string stringRepr)
        {
            var normalised = NormalisePotentiallyTruncatedJsonObject(stringRepr);
            return JsonConvert
                .DeserializeObject<OnboardingRequestPayload>(normalised)
                .AvailableAdapters;
        }

        /// <summary>
        /// The version 1 payload is a bare array of SSID strings, and each becomes a DTO with only
        /// Ssid set. The Select is deferred, so each enumeration creates new DTOs.
        /// </summary>
        private static IEnumerable<InverterWifiAdapterDto> Version1WifiListParsingStrategy(string stringRepr)
        {
            var ssids = JsonConvert
                .DeserializeObject<IEnumerable<string>>(NormalisePotentiallyTruncatedJsonArray(stringRepr));

            return ssids.Select(ssid => new InverterWifiAdapterDto {Ssid = ssid});
        }

        /// <summary>
        /// int.Parse accepts leading and trailing whitespace, so "1" and " 1 " both give 1. Other
        /// text throws FormatException, which triggers the fallback in GetInverterMetadataAsync.
        /// </summary>
        private int MapToProtocolVersion(byte[] protocolVersion)
        {
            // The version comes as decimal text; anything else throws.
            return int.Parse(Encoding.UTF8.GetString(protocolVersion, 0, protocolVersion.Length));
        }

        private async Task StopScanningAsync()
        {
            // This is called before every scan so that StartScan's already-scanning check does not
            // skip the new settings.
            await bluetoothLeService.StopScan();
        }

        private IObservable<byte[]> ReadCharacteristicOrNull(ICharacteristic c)
        {
            // The result is one null in place of an error, which lets the polling in
            // GetUpdatesAsync go on after a failed read.
            return bluetoothLeService.ReadCharacteristicAsync(c)
                .Catch((Exception _) => { return Observable.Return<byte[]>(null); });
        }
    }
}
