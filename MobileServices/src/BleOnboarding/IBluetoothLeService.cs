/*
 * Declares the Bluetooth Low Energy operations that onboarding needs: scanning, a stream of
 * discovered devices, connecting by device id, and finding, reading and writing services and
 * characteristics. Scanning and connecting return tasks. Discovery and characteristic access
 * return observables, so their results arrive as they are produced.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobile.Services.Presentation;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;

namespace Mobile.Services.BleOnboarding
{
    public interface IBluetoothLeService
    {
        IObservable<IDevice> DeviceDiscovered { get; }
        Task<IDevice> Connect(System.Guid uuid, CancellationToken ct);
        Task<IDevice> ConnectToKnown(System.Guid uuid, CancellationToken ct);
        Task DisconnectAll();
        IObservable<ICharacteristic> GetCharacteristicAsync(IService service, System.Guid CharacteristicId);
        Task<IDevice> GetOrConnect(System.Guid uuid, CancellationToken ct);
        /// <summary>
        /// Unlike the connect methods, which take a Guid, this looks up a service from a
        /// BleAdvertisementDto.
        /// </summary>
        IObservable<IService> GetServiceAsync(BleAdvertisementDto device, System.Guid serviceId);
        IObservable<byte[]> ReadCharacteristicAsync(ICharacteristic characteristic);
        /// <summary>
        /// serviceIds is a params array, so a call may pass no filter at all. The cancellation
        /// token defaults to none, which leaves the timeout to bound the scan.
        /// </summary>
        Task StartScan(TimeSpan timeout, CancellationToken cancellationToken = default(CancellationToken), params Guid[] serviceIds);
        Task StopScan();
        IObservable<bool> WriteWithoutResponseAsync(ICharacteristic characteristic, byte[] bytes);
    }
}
