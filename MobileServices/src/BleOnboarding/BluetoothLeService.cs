/*
 * Wraps the Plugin.BLE adapter from CrossBluetoothLE.Current to scan for BLE devices, connect to
 * them and exchange data. Device discoveries are exposed as one shared observable, and scanning is
 * driven by StartScan and StopScan. GetServiceAsync stops any scan, then reuses an already
 * connected device or connects one, and fetches a service from it. Characteristic lookup, read and
 * write-without-response work on the objects that result. Every observable method uses
 * Observable.FromAsync, so its work runs again on each subscription. Connection and scan state
 * live in the plugin adapter, not in this class.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace Mobile.Services.BleOnboarding
{
    public class BluetoothLeService : IBluetoothLeService
	{
        private readonly IBluetoothLE context;
        public IObservable<IDevice> DeviceDiscovered { get; }
        public BluetoothLeService()
        {
            context = CrossBluetoothLE.Current;
            // Publish().RefCount() shares one DeviceDiscovered handler among all subscribers: it
            // is attached when the first subscribes and detached when the last unsubscribes, and
            // adapter is read at that moment.
            DeviceDiscovered = Observable
                .FromEventPattern<Plugin.BLE.Abstractions.EventArgs.DeviceEventArgs>(ev => adapter.DeviceDiscovered += ev, ev => adapter.DeviceDiscovered -= ev)
                .Select(x => x.EventArgs.Device)
                .Publish()
                .RefCount();
        }

        /// <summary>
        /// Re-read from the context on every access, so each call uses whatever adapter the context
        /// currently holds.
        /// </summary>
        private IAdapter adapter => context.Adapter;

        public async Task DisconnectAll()
        {
            if (adapter.ConnectedDevices.Any())
            {
                // Devices are disconnected one at a time, each awaited before the next starts.
                foreach (var d in adapter.ConnectedDevices)
                {
                    await adapter.DisconnectDeviceAsync(d);
                }
            }
        }

        private IDevice GetDiscoveredDeviceByIdOrNull(Guid uuid)
        {
            return adapter.DiscoveredDevices.FirstOrDefault(x => x.Id == uuid);
        }

        private IDevice GetConnectedDeviceByIdOrNull(Guid uuid)
        {
            return adapter.ConnectedDevices.FirstOrDefault(x => x.Id == uuid);
        }

        public async Task<IDevice> GetOrConnect(Guid uuid, CancellationToken ct)
        {
            // Scanning is stopped before the connected list is checked or any connection is
            // attempted.
            await StopScan();
            // A cancelled ct ends the call here with a cancellation exception, before any
            // connection work.
            await Task.Delay(50, ct);
            var d = adapter.ConnectedDevices.FirstOrDefault(x => x.Id == uuid);

            if (d != null)
            {
                return d;
            }

            return await Connect(uuid, ct);
        }

        public async Task<IDevice> ConnectToKnown(Guid uuid, CancellationToken ct)
        {
            return await adapter.ConnectToKnownDeviceAsync(uuid, cancellationToken: ct);
        }

        public async Task<IDevice> Connect(Guid uuid, CancellationToken ct)
        {
            // Discovered devices are searched first, then connected ones; if neither holds the id,
            // the connection is made by id through ConnectToKnown.
            var device = GetDiscoveredDeviceByIdOrNull(uuid) ?? GetConnectedDeviceByIdOrNull(uuid);

            try
            {
                if (device == null)
                {
                    return await ConnectToKnown(uuid, ct);
                }
                await adapter.ConnectToDeviceAsync(device, cancellationToken: ct);
            }
            catch (Exception e)
            {
                throw;
            }
            // Returns the same device object that was looked up, now connected by the adapter.
            return device;
        }

        public IObservable<IService> GetServiceAsync(BleAdvertisementDto device, Guid serviceId)
        {
            return Observable
                .FromAsync(async ct =>
                {
                    try
                    {
                        // Each subscription repeats the stop-scan, lookup-or-connect step, and the
                        // token is cancelled when the subscription is disposed.
                        var connectedDevice = await GetOrConnect(device.Uuid, ct);
                        return await connectedDevice.GetServiceAsync(serviceId, ct);
                    }
                    catch (Exception e)
                    {
                        throw;
                    }
                });
        }

        public IObservable<bool> WriteWithoutResponseAsync(ICharacteristic characteristic, byte[] bytes)
        {
            return Observable.FromAsync(async ct =>
            {
                try
                {
                    // The write type is set on the characteristic object itself, so it stays
                    // WithoutResponse for later writes through that object.
                    characteristic.WriteType = CharacteristicWriteType.WithoutResponse;
                    return await characteristic.WriteAsync(bytes, ct);
                }
                catch (Exception e)
                {
                    throw;
                }
            });
        }

        public IObservable<ICharacteristic> GetCharacteristicAsync(IService service, Guid CharacteristicId)
        {
            return Observable
                .FromAsync(async ct =>
                {
                    try
                    {
                        return await service.GetCharacteristicAsync(CharacteristicId);
                    }
                    catch (Exception e)
                    {
                        throw;
                    }
                });
        }

        public IObservable<byte[]> ReadCharacteristicAsync(ICharacteristic characteristic)
        {
            return Observable
                .FromAsync(async ct =>
                {
                    try
                    {
                        // Emits the bytes that ReadAsync returns, as one value.
                        return await characteristic.ReadAsync(ct);
                    }
                    catch (Exception e)
                    {
                        throw;
                    }
                });
        }

        public async Task StopScan()
        {
            await adapter.StopScanningForDevicesAsync();
        }

        public async Task StartScan(TimeSpan timeout, CancellationToken cancellationToken = default, params Guid[] serviceIds)
        {
            // Mode and timeout are applied on every call, even if a scan is already running; for
            // example, TimeSpan.FromSeconds(10) gives ScanTimeout 10000.
            adapter.ScanMode = ScanMode.LowLatency;
            adapter.ScanTimeout = (int)timeout.TotalMilliseconds;

            // A new scan starts only when none is running, so a second call does not restart the
            // scan or change its service filter.
            if (!adapter.IsScanning)
            {
                await adapter.StartScanningForDevicesAsync(serviceIds, cancellationToken: cancellationToken);
            }
        }
    }
}
