/*
 * Carries one BLE advertisement's serial number, signal strength and UUID. Equality and hashing
 * use the UUID only, so two sightings of one device with different RSSI match in sets and
 * dictionaries.
 */
namespace Mobile.Services.BleOnboarding
{
    using System;

    public class BleAdvertisementDto : IEquatable<BleAdvertisementDto>
    {
        public string SerialNumber { get; set; }

        public int Rssi { get; set; }

        public Guid Uuid { get; set; }

        public BleAdvertisementDto()
        {
            
        }

        /// <summary>
        /// SerialNumber is the advertised name with an "RB" prefix.
        /// </summary>
        public BleAdvertisementDto(string name, int rssi, Guid uuid)
        {
            SerialNumber = $"RB{name}";
            Rssi = rssi;
            Uuid = uuid;
        }

        public bool Equals(BleAdvertisementDto other) => Uuid == other.Uuid;

        public override bool Equals(object obj) => obj is BleAdvertisementDto other && Equals(other);

        public override int GetHashCode() => Uuid.GetHashCode();

    }
}
