/*
 * Wires the Rx pipelines for the two onboarding paths on this screen, Bluetooth and the device
 * hotspot. Each subscription is added to disposables, so it lives until that container is
 * disposed. ObserveOn(SynchronizationContext.Current) captures the context in effect when these
 * methods run, so adapter updates and navigation land on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Widget;
using Mobile.Services.BleOnboarding;
using ObviVex.App.Extensions;

namespace LorviTix
{
    public partial class SettingFindDeviceWithBle
    {
        /// <summary>
        /// Each scan request (a tap, or the page coming back) scans for inverters once the
        /// permission is there and lists each one found. Tapping one reads its metadata behind the
        /// spinner and goes on to its Wi-Fi list.
        /// </summary>
        private void InitBluetoothBehaviour()
        {
            var device_list = FindViewById<ListView>(Resource.Id.ble_device_list);
            device_list.Adapter = bleDeviceAdapter;
            spinnerDialog = CreateSpinnerDialog(Resource.String.network_connecting);

            // Running count of scan requests: the first emits 1, the second 2; the item-click
            // pipeline pairs each result with the latest count.
            scanClickCount = scanButtonClicks.Scan(0, (count, _) => count + 1);

            var found_devices = new List<BleAdvertisementDto>();
            // Found devices go into one list that the scan pipeline clears at each new scan;
            // Contains uses BleAdvertisementDto equality, so a device reported twice is listed
            // once.
            onboardingService.OnQuanotiaDeviceFound()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(device =>
                {
                    if (!found_devices.Contains(device))
                    {
                        found_devices.Add(device);
                        bleDeviceAdapter.SetItems(found_devices);
                    }
                })
                .DisposeWith(disposables);

            // Take(1) waits for the first permission value after each request, so a request made
            // before permission scans once it arrives, and never if it does not.
            scanButtonClicks
                .SelectMany(_ => bluetoothPermissionOrNever.Take(1))
                .ObserveOn(SynchronizationContext.Current)
                .Do(_ =>
                {
                    DisableScanButton();
                    found_devices.Clear();
                    bleDeviceAdapter.SetItems(found_devices);
                })
                .SelectMany(_ => Observable.FromAsync(ct => onboardingService.ScanForQuanotiaDevicesAsync(ct))
                    .Catch<System.Reactive.Unit, Exception>(ex =>
                    {
                        logger.TrackException(ex);
                        return Observable.Return(System.Reactive.Unit.Default);
                    }))
                .Subscribe(_ => EnableScanButton())
                .DisposeWith(disposables);

            Observable.FromEventPattern<AdapterView.ItemClickEventArgs>(ev => device_list.ItemClick += ev, ev => device_list.ItemClick -= ev)
                .Select(e => bleDeviceAdapter[e.EventArgs.Position])
                .Do(_ => ShowDialog())
                .SelectMany((device, attempt) => GetMetadataAsync(device, attempt + 1).TakeUntil(cancelConnectOperation))
                .WithLatestFrom(scanClickCount, (device, count) => (device, count))
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(result =>
                {
                    DismissConnectingSpinnerDialog();
                    NavigateToBleActivity(result);
                })
                .DisposeWith(disposables);
        }

        /// <summary>
        /// Lists the device hotspots the phone sees; tapping one asks whether to set that device
        /// up or just connect to it.
        /// </summary>
        private void InitWifiBehaviour()
        {
            var hotspot_list = FindViewById<ListView>(Resource.Id.wifi_device_list);
            hotspot_list.Adapter = wifiDeviceAdapter;

            // The hotspot scan ends when PageEndLifeCycleEvent emits; an error is logged and ends
            // the subscription.
            wifiOnboardingService.ScanForQuanotiaAp()
                .TakeUntil(PageEndLifeCycleEvent)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(hotspots => wifiDeviceAdapter.SetItems(hotspots), ex => logger.TrackException(ex))
                .DisposeWith(disposables);

            // Each tap's connection subscription is also added to disposables, so it lasts until
            // the page disposes them rather than ending with the tap.
            Observable.FromEventPattern<AdapterView.ItemClickEventArgs>(ev => hotspot_list.ItemClick += ev, ev => hotspot_list.ItemClick -= ev)
                .Subscribe(e => HandleNetworkConnection(wifiDeviceAdapter[e.EventArgs.Position].SSID).DisposeWith(disposables))
                .DisposeWith(disposables);
        }
    }
}
