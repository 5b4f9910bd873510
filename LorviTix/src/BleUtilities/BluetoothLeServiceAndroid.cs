/*
 * Adapts the shared BluetoothLeService to IBluetoothLeService by handing every member straight to
 * one wrapped instance with the same arguments and returning its result unchanged, so scanning,
 * connecting, service and characteristic lookup, reads and writes all behave exactly as the inner
 * service does.
 */
using Mobile.Services.BleOnboarding;
using Plugin.BLE.Abstractions.Contracts;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorviTix.BleUtilities
{
    /// <summary>
    /// The app's Bluetooth service: Android's adapter through the shared service.
    /// </summary>
    public class BluetoothLeServiceAndroid : IBluetoothLeService
    {
        /// <summary>
        /// Set only in the constructor and read by every member; no null check is made, so a null
        /// inner service shows up only when a member is first used.
        /// </summary>
        private readonly BluetoothLeService m_inner;

        public BluetoothLeServiceAndroid(BluetoothLeService inner)
        {
            m_inner = inner;
        }

        /// <summary>
        /// The inner service's own observable, so subscribers here see the inner service's
        /// discoveries.
        /// </summary>
        public IObservable<IDevice> DeviceDiscovered => m_inner.DeviceDiscovered;

        public Task<IDevice> Connect(Guid uuid, CancellationToken ct) => m_inner.Connect(uuid, ct);

        public Task<IDevice> ConnectToKnown(Guid uuid, CancellationToken ct) => m_inner.ConnectToKnown(uuid, ct);

        public Task DisconnectAll() => m_inner.DisconnectAll();

        public IObservable<ICharacteristic> GetCharacteristicAsync(IService service, Guid CharacteristicId) => m_inner.GetCharacteristicAsync(service, CharacteristicId);

        public Task<IDevice> GetOrConnect(Guid uuid, CancellationToken ct) => m_inner.GetOrConnect(uuid, ct);

        public IObservable<IService> GetServiceAsync(BleAdvertisementDto device, Guid serviceId) => m_inner.GetServiceAsync(device, serviceId);

        public IObservable<byte[]> ReadCharacteristicAsync(ICharacteristic characteristic) => m_inner.ReadCharacteristicAsync(characteristic);

        /// <summary>
        /// The timeout, token and ids are passed on as given; a call with no ids hands the inner
        /// scan an empty array.
        /// </summary>
        public Task StartScan(TimeSpan timeout, CancellationToken cancellationToken = default, params Guid[] serviceIds) => m_inner.StartScan(timeout, cancellationToken, serviceIds);

        public Task StopScan() => m_inner.StopScan();

        public IObservable<bool> WriteWithoutResponseAsync(ICharacteristic characteristic, byte[] bytes) => m_inner.WriteWithoutResponseAsync(characteristic, bytes);
    }
}
