// Stand-in for Plugin.BLE 2.x, which can't be had here (no Bluetooth radio): the contract types the
// app uses, and an adapter over the devices in range (the simulated inverter, SimulatedInverter.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE.Abstractions
{
    public enum ScanMode { Passive, LowPower, Balanced, LowLatency }

    public enum CharacteristicWriteType { Default, WithResponse, WithoutResponse }

    /// <summary>
    /// Empty in this stub. Plugin.BLE's ConnectParameters carries connection options such as
    /// auto-connect.
    /// </summary>
    public struct ConnectParameters { }
}

namespace Plugin.BLE.Abstractions.EventArgs
{
    public class DeviceEventArgs : System.EventArgs
    {
        public IDevice Device { get; set; }
    }
}

namespace Plugin.BLE.Abstractions.Exceptions
{
    public class DeviceConnectionException : Exception
    {
        /// <summary>
        /// This stub drops deviceId and deviceName. Plugin.BLE's exception keeps them as DeviceId
        /// and DeviceName.
        /// </summary>
        public DeviceConnectionException(Guid deviceId, string deviceName, string message) : base(message) { }
    }

    public class CharacteristicReadException : Exception
    {
        public CharacteristicReadException(string message) : base(message) { }
    }

    public class DeviceDiscoverException : Exception
    {
        public DeviceDiscoverException() : base("Could not find the specific device.") { }
    }
}

namespace Plugin.BLE.Abstractions.Contracts
{
    public interface IBluetoothLE
    {
        IAdapter Adapter { get; }
    }

    public interface IAdapter
    {
        event EventHandler<DeviceEventArgs> DeviceDiscovered;
        bool IsScanning { get; }
        int ScanTimeout { get; set; }
        ScanMode ScanMode { get; set; }
        IReadOnlyList<IDevice> DiscoveredDevices { get; }
        IReadOnlyList<IDevice> ConnectedDevices { get; }
        Task StartScanningForDevicesAsync(Guid[] serviceUuids = null, Func<IDevice, bool> deviceFilter = null, bool allowDuplicatesKey = false, CancellationToken cancellationToken = default);
        Task StopScanningForDevicesAsync();
        Task ConnectToDeviceAsync(IDevice device, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default);
        Task DisconnectDeviceAsync(IDevice device);
        Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default);
    }

    public interface IDevice : IDisposable
    {
        Guid Id { get; }
        string Name { get; }
        int Rssi { get; }
        Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = default);
    }

    public interface IService : IDisposable
    {
        Guid Id { get; }
        Task<ICharacteristic> GetCharacteristicAsync(Guid id);
    }

    public interface ICharacteristic
    {
        Guid Id { get; }
        CharacteristicWriteType WriteType { get; set; }
        Task<byte[]> ReadAsync(CancellationToken cancellationToken = default);
        Task<bool> WriteAsync(byte[] data, CancellationToken cancellationToken = default);
    }
}

namespace Plugin.BLE
{
    public static class CrossBluetoothLE
    {
        public static IBluetoothLE Current { get; } = new BluetoothLE();

        private class BluetoothLE : IBluetoothLE
        {
            public IAdapter Adapter { get; } = new Adapter();
        }
    }

    /// <summary>
    /// The phone's Bluetooth adapter: a scan discovers the devices in range that offer one of the
    /// asked services.
    /// </summary>
    public class Adapter : IAdapter
    {
        /// <summary>
        /// What is in the radio's range, with the services each device offers.
        /// </summary>
        public static List<(IDevice Device, Guid[] Services)> DevicesInRange { get; } = new List<(IDevice, Guid[])>();

        private readonly List<IDevice> discovered = new List<IDevice>();
        private readonly List<IDevice> connected = new List<IDevice>();
        private CancellationTokenSource scan;

        public Adapter()
        {
            // The simulated inverter is in range.
            if (DevicesInRange.Count == 0)
            {
                DevicesInRange.Add((SimulatedInverter.FromEnvironment(), new[] { SimulatedInverter.ServiceUuid }));
            }
        }

        public event EventHandler<DeviceEventArgs> DeviceDiscovered;
        public bool IsScanning => scan != null;
        public int ScanTimeout { get; set; } = 10000;
        public ScanMode ScanMode { get; set; }
        public IReadOnlyList<IDevice> DiscoveredDevices => discovered.ToList();
        public IReadOnlyList<IDevice> ConnectedDevices => connected.ToList();

        /// <summary>
        /// Unlike a radio scan, this reports only the DevicesInRange entries that offer an asked
        /// service and pass the filter, 200 ms apart. It then waits out ScanTimeout unless it is
        /// cancelled or stopped.
        /// </summary>
        public async Task StartScanningForDevicesAsync(Guid[] serviceUuids = null, Func<IDevice, bool> deviceFilter = null, bool allowDuplicatesKey = false, CancellationToken cancellationToken = default)
        {
            var current = scan = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            discovered.Clear();
            try
            {
                foreach (var (device, services) in DevicesInRange.ToList())
                {
                    if (serviceUuids != null && serviceUuids.Length > 0 && !serviceUuids.Intersect(services).Any()) continue;
                    if (deviceFilter != null && !deviceFilter(device)) continue;
                    await Task.Delay(200, current.Token);
                    discovered.Add(device);
                    DeviceDiscovered?.Invoke(this, new DeviceEventArgs() { Device = device });
                }
                await Task.Delay(ScanTimeout, current.Token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                if (scan == current) scan = null;
            }
        }

        public Task StopScanningForDevicesAsync()
        {
            scan?.Cancel();
            scan = null;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The cancellation token is ignored, and a device can be reached only while it is listed
        /// in DevicesInRange.
        /// </summary>
        public Task ConnectToDeviceAsync(IDevice device, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default)
        {
            if (!DevicesInRange.Any(d => d.Device == device))
                throw new Abstractions.Exceptions.DeviceConnectionException(device.Id, device.Name, "Device is out of range.");
            if (!connected.Contains(device)) connected.Add(device);
            return Task.CompletedTask;
        }

        public Task DisconnectDeviceAsync(IDevice device)
        {
            connected.Remove(device);
            return Task.CompletedTask;
        }

        public async Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default)
        {
            var device = DevicesInRange.Select(d => d.Device).FirstOrDefault(d => d.Id == deviceGuid) ?? throw new Abstractions.Exceptions.DeviceDiscoverException();
            await ConnectToDeviceAsync(device, connectParameters, cancellationToken);
            return device;
        }
    }
}
