/*
 * Telemetry processor that adds the BLE protocol version and ROSS version from the metadata, plus
 * the given serial number, to each property set it processes.
 */
namespace Mobile.Services.Telemetry
{
    using System.Collections.Generic;
    using BleOnboarding;
    using ObviVex.App.Extensions;

    public class BluetoothOnboardingMetadataProcessor : ITelemetryProcessor
    {
        string SerialNumber { get; }

        InverterMetadata Metadata { get; }

        /// <summary>
        /// Both values are captured once, so every later Process call reports the same metadata and
        /// serial number.
        /// </summary>
        public BluetoothOnboardingMetadataProcessor(InverterMetadata metadata, string serialNumber)
        {
            Metadata = metadata;
            SerialNumber = serialNumber;
        }

        public void Process(IDictionary<string, object> properties)
        {
            properties.TryAdd("BleProtocolVersion", Metadata.BleProtocolVersion);
            properties.TryAdd("ROSSVersion", Metadata.ROSSVersion);
            properties.TryAdd("SerialNumber", SerialNumber);
        }
    }
}
