/*
 * An Android setup screen that finds a device over Bluetooth LE, or falls back to Wi-Fi hotspot
 * onboarding or a direct Wi-Fi connection. OnCreate resolves its services from the container, tags
 * telemetry with a per-session correlation id, asks for Bluetooth permission, and builds a
 * replayed scan-trigger stream from button clicks and resumes. When a device is picked, its
 * metadata is fetched and the Wi-Fi list screen is opened with a JSON payload. Each outbound
 * navigation goes through StartActivityAndLogPageView, so page duration and outcome are logged.
 * Disposables in disposables are cleared on destroy, and then PageEndLifeCycleEvent fires.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Diagnostics;
using System.Linq;

using Android.App;
using Activity = Android.App.Activity;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using CoreServices.Device;
using ObviVex.App.Network;
using ObviVex.App.Platform;
using ObviVex.App.Commons;
using ObviVex.App.Exceptions;
using ObviVex.App.Config;
using ObviVex.App.Extensions;
using ObviVex.Lib.Network;
using SeldeNex.App.AppData;
using SeldeNex.App.Lib.Network;
using LorviTix.Utilities;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;
using Mobile.Services.Telemetry;
using Mobile.Services.BleOnboarding;
using LorviTix.BleUtilities;
using System.Threading.Tasks;
using static Mobile.Services.BleOnboarding.Util;
using Newtonsoft.Json;
using Unity;
using System.Text;

namespace LorviTix
{
    [Activity (Label = "@string/setting_find_device", 
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/Theme.QuanotiaMaterial")]
    public partial class SettingFindDeviceWithBle : ActivityWithBackButton
    {
        /// <summary>
        /// The enum name is logged through ToString as the PageResult property, so renaming a
        /// member changes the reported telemetry value.
        /// </summary>
        private enum FindDevicePageResultEnum
        {
            Bluetooth,
            WifiOnboarding,
            WifiConnect,
            WifiError,
            NoAction
        }

        private GenericListAdapter<BleAdvertisementDto> bleDeviceAdapter;
        private BluetoothPermissionHandler blePermissionService;
        /// <summary>
        /// A denial arrives as UserFriendlyException and is swapped for a stream that never emits,
        /// so consumers of this field simply wait instead of erroring.
        /// </summary>
        private IObservable<bool> bluetoothPermissionOrNever;
        private DialogService dialogService;
        /// <summary>
        /// A new id is made for each activity instance and attached to every telemetry event
        /// through OperationCorrelationProcessor in OnCreate.
        /// </summary>
        private Guid OnboardingSessionId = Guid.NewGuid();
        private CompositeDisposable disposables = new CompositeDisposable();
        private ITelemetryLogger logger;
        /// <summary>
        /// Sent to the next screen as WifiListDto.OperationId.
        /// </summary>
        private Guid operationId = Guid.NewGuid();
        private IOnboardingService onboardingService;
        /// <summary>
        /// Started in OnCreate; its elapsed time is reported with every page view this screen logs.
        /// </summary>
        private Stopwatch pageViewStopWatch;
        private ISubject<Unit> cancelConnectOperation = new Subject<Unit>(); // Any user button press for startConnecting operation will trigger this event.
        /// <summary>
        /// ReplaySubject(1) keeps the end signal, so a subscriber that arrives after OnDestroy
        /// still sees it.
        /// </summary>
        private ISubject<Unit> PageEndLifeCycleEvent = new ReplaySubject<Unit>(1);
        private Button scanButton;
        /// <summary>
        /// It is connected at once in InitCommonBehaviour so that clicks are not lost before anyone
        /// subscribes, and a late subscriber receives the most recent trigger.
        /// </summary>
        private IConnectableObservable<long> scanButtonClicks;
        /// <summary>
        /// A plain Subject, so a resume is seen only by subscribers present at that moment;
        /// scanButtonClicks is one of them from OnCreate on.
        /// </summary>
        private ISubject<Unit> PageResumeSignal = new global::System.Reactive.Subjects.Subject<Unit>();
        private IObservable<int> scanClickCount; // Indicates the number of times the user has attempted to do BLE scan due to no device found.
        /// <summary>
        /// This must be assigned, for example from CreateSpinnerDialog, before ShowDialog or
        /// DismissConnectingSpinnerDialog run, because both use it without a null check.
        /// </summary>
        private AlertDialog spinnerDialog;
        private DateTime startTime;
        private GenericListAdapter<WifiDetailsDto> wifiDeviceAdapter;
        private IWifiOnboardingService wifiOnboardingService;

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // The result is forwarded first so the handler can emit on OnPermissionGranted for
            // this request.
            blePermissionService.HandlePermissionRequestResponse(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override bool OnBackButtonPressed()
        {
            // Any pending connect operation is cancelled before leaving, so it cannot go on after
            // the user has navigated back.
            cancelConnectOperation.OnNext(Unit.Default);
            var intent = new Intent(this, typeof(SettingFindDeviceMain));
            StartActivityAndLogPageView(intent, FindDevicePageResultEnum.NoAction);
            return base.OnBackButtonPressed();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView (Resource.Layout.setting_find_device);
            logger = IoCContainer.Instance.Resolve<ITelemetryLogger>();
            // Every processor except CoreTelemetryPropertiesProcessor is removed from this logger,
            // which drops processors added earlier such as the metadata processor from
            // NavigateToBleActivity, before this session's correlation processor is added.
            logger.Processors.RemoveWhere(p => !(p is CoreTelemetryPropertiesProcessor));
            logger.Processors.Add(new OperationCorrelationProcessor(OnboardingSessionId));

            /// Scan for surrounding Bluetooth device of the same firmware to pair

            // To ensure that location permission is retrieved before calling Bluetooth scan.
            blePermissionService = IoCContainer.Instance.Resolve<BluetoothPermissionHandler>();
            wifiOnboardingService = IoCContainer.Instance.Resolve<IWifiOnboardingService>();
            onboardingService = IoCContainer.Instance.Resolve<IOnboardingService>();
            dialogService = IoCContainer.Instance.Resolve<DialogService>();
            pageViewStopWatch = Stopwatch.StartNew();
            // UTC start of the page, passed on as WifiListDto.StartTime.
            startTime = DateTime.UtcNow;
            wifiDeviceAdapter = new GenericListAdapter<WifiDetailsDto>(this, RenderWifiRow);
            bleDeviceAdapter = new GenericListAdapter<BleAdvertisementDto>(this, RenderBleAdvertisementRow);

            // InitCommonBehaviour runs first because it assigns scanButton, scanButtonClicks and
            // bluetoothPermissionOrNever. An exception here is only logged, so the page stays open
            // with whatever wiring completed.
            try
            {
                InitCommonBehaviour();
                InitBluetoothBehaviour();
                InitWifiBehaviour();
            }
            catch (Exception ex)
            {
                logger.TrackException(ex);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Subscriptions are released before the end signal is raised, so handlers tied to
            // disposables no longer react to it.
            disposables.Clear();
            PageEndLifeCycleEvent.OnNext(Unit.Default);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Every resume pushes a 0L into scanButtonClicks, so coming back to the page acts like
            // pressing scan.
            PageResumeSignal.OnNext(Unit.Default);
        }

        /// <summary>
        /// async void: the caller cannot await it, and failures are handled only by the callback
        /// given to ConfigureAwaitMainThread, which dismisses the dialog and offers a return to
        /// SettingFindDeviceMain, logged as WifiError.
        /// </summary>
        private async void ConnectToDeviceViaAP()
        {
            var dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.loading), GetString(Resource.String.setting_find_device_with_ble_connect_access_point), false, null);

            await Task.Run(async () =>
            {
                // The app is set to Wi-Fi connection on the status tab with the PIN cleared before
                // MainActivity starts, so that screen reads this state.
                ConfigData.Instance.DeviceConnectionType = DeviceConnectionType.Wifi;
                ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.STATUS_TAB;
                ConfigData.Instance.SetupPINLater = false;
                PINHandler.CurrentPIN = string.Empty;

                dialog.Dismiss();
                var intent = new Intent(this, typeof(MainActivity));
                StartActivityAndLogPageView(intent, FindDevicePageResultEnum.WifiConnect);

            }).ConfigureAwaitMainThread(ex =>
            {
                logger.TrackException(ex);
                dialog.Dismiss();
                MessageDialogHandler.ShowMessageWithOneButton(
                    GetString(Resource.String.setting_find_device_itm_title_error_to_device),
                    this.GetString(Resource.String.setting_find_device_connect_itm_check_access_point_selected),
                    GetString(Resource.String.update_without_saving_txt_button),
                    () =>
                    {
                        var intent = new Intent(this, typeof(SettingFindDeviceMain));
                        StartActivityAndLogPageView(intent, FindDevicePageResultEnum.WifiError);
                    });
            });
        }

        /// <summary>
        /// Back and outside taps cannot close the spinner; only its Cancel button ends it, by
        /// emitting cancelConnectOperation.
        /// </summary>
        private AlertDialog CreateSpinnerDialog(int resId)
        {
            // Inflate view
            var view = LayoutInflater.Inflate(Resource.Layout.Progress, null);

            // Build dialog
            var builder = new AlertDialog.Builder(this);
            builder.SetView(view);
            builder.SetTitle(resId);
            builder.SetCancelable(false);

            // Setup cancel button
            builder.SetNegativeButton(Resource.String.cancel, (d, e) => cancelConnectOperation.OnNext(Unit.Default));

            return builder.Create();
        }

        private void DismissConnectingSpinnerDialog()
        {
            // Marshalled to the UI thread because callers may run on Rx or background threads.
            RunOnUiThread(() => spinnerDialog.Dismiss());
        }

        private IObservable<(BleAdvertisementDto intent, InverterMetadata metadata)> GetMetadataAsync(BleAdvertisementDto intent, int attempt)
        {
            // FromAsync passes a token that is cancelled when the subscription is disposed, so
            // unsubscribing stops the metadata request.
            return Observable.FromAsync(async ct => await onboardingService.GetInverterMetadataAsync(intent,ct))
                .Timeout(TimeSpan.FromSeconds(15))
                .Catch<InverterMetadata, Exception>(ex =>
                {
                    dialogService.DisplayErrorNotification(ex).DisposeWith(disposables);
                    DismissConnectingSpinnerDialog();

                    logger.TrackEvent("DeviceConnectionError", ("Correlation", "ConnectToDevice"), ("ExceptionType", ex.GetType().Name), ("AttemptNo", attempt));

                    return Observable.Empty<InverterMetadata>();
                })
                .Select(metadata => (intent, metadata));
        }

        private async Task GoToDoOnBoarding()
        {
            // If port validation throws, the default port is kept; the exception is swallowed.
            var port = ConfigData.s_default_server_port;

            try
            {
                // Validation uses the current ServerIP, so it has to run before ServerIP is
                // replaced with the hotspot address below.
                port = await DevicePairingHandler.ValidatePort(ConfigData.Instance.ServerIP);
            }
            catch
            {

            }

            PINHandler.CurrentPIN = string.Empty;
            ConfigData.Instance.SetupPINLater = false;
            ConfigData.Instance.NeedToConnectToAP = true;
            ConfigData.Instance.ServerIP = ConfigData.s_default_hotspot_ip;
            ConfigData.Instance.ServerPort = port;

            var intent = new Intent(this, typeof(SettingFindDeviceWiFiConnect));
            StartActivityAndLogPageView(intent, FindDevicePageResultEnum.WifiOnboarding);
        }

        private IDisposable HandleNetworkConnection(string network)  
        {
            // The prompt returns two observables: the confirm option leads to hotspot onboarding,
            // and the other connects through the access point.
            var (doOnBoarding, usePreviousAP) = dialogService.PromptForOption(
                GetString(Resource.String.setting_find_device_ap_selected_title), 
                string.Format(GetString(Resource.String.setting_find_device_ap_selected_confirm), network) + "\n" +
                GetString(Resource.String.assign_to_group_to_access_meter_connect_to_same_network_txt_network),
                GetString(Resource.String.yes_there_is),
                GetString(Resource.String.nothing_to_do_button_label));

            // The async lambda becomes async void, so an exception in GoToDoOnBoarding is not seen
            // by this subscription.
            var disposable1 = doOnBoarding.Subscribe(async _ => await GoToDoOnBoarding());

            var disposable2 = usePreviousAP.Subscribe(_ => ConnectToDeviceViaAP());

            // Both subscriptions are returned together so the caller can end the prompt's handling
            // with one dispose.
            return new CompositeDisposable(disposable1, disposable2);
        }

        private void InitCommonBehaviour()
        {
            scanButton = FindViewById<Button>(Resource.Id.btn_scan_again);
            scanButtonClicks = Observable.Merge(
                    Observable.FromEventPattern(ev => scanButton.Click += ev, ev => scanButton.Click -= ev).Select(x => 0L),
                    PageResumeSignal.Select(_ => 0L)
                )
                .Replay(1);
            scanButtonClicks.Connect();
            blePermissionService.CheckAndRequestPermission();

            // OnPermissionGranted is subscribed twice: this copy hides denial, and the
            // subscription below reports it.
            bluetoothPermissionOrNever = blePermissionService.OnPermissionGranted
                .Catch<bool, UserFriendlyException>(e => Observable.Never<bool>());

            blePermissionService.OnPermissionGranted
                .Subscribe(_ => { }, ex =>
                {
                    // UserFriendlyException is treated as a user denial, logged with its Data and
                    // shown as a toast; any other error is only logged.
                    if (ex is UserFriendlyException uEx)
                    {
                        logger.TrackEvent("BluetoothPermissionDenied", uEx.Data);
                        dialogService.DisplayToast(ex.Message).DisposeWith(disposables);
                    }
                    else
                    {
                        logger.TrackException(ex);
                    }
                });
        }

        /// <summary>
        /// The device tuple is the pair built by GetMetadataAsync, advertisement first and metadata
        /// second.
        /// </summary>
        private void NavigateToBleActivity(((BleAdvertisementDto intent, InverterMetadata metadata) device, int clickCount) result)
        {
            var wifiListDto = new WifiListDto
            {
                OperationId = operationId,
                ConnectedDevice = result.device.intent,
                Metadata = result.device.metadata,
                StartTime = startTime
            };

            var onboardingMetadataProcessor = new BluetoothOnboardingMetadataProcessor(result.device.metadata, result.device.intent.SerialNumber);
            // From here on, telemetry from this logger carries the device's metadata and serial
            // number, until the next OnCreate of this screen strips it.
            logger.Processors.Add(onboardingMetadataProcessor);

            var intent = new Intent(this, typeof(WifiListActivity));
            // The DTO travels as a JSON string under the key "WifiListDto"; WifiListActivity must
            // read the same key.
            intent.PutExtra("WifiListDto", JsonConvert.SerializeObject(wifiListDto));
            StartActivityAndLogPageView(intent, FindDevicePageResultEnum.Bluetooth);
        }

        private View RenderBleAdvertisementRow(Activity context, BleAdvertisementDto device)
        {
            var rootView = context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null) as TwoLineListItem;
            rootView.Text1.Text = $"{device.SerialNumber}";
            // RssiToBars comes from the static import of Mobile.Services.BleOnboarding.Util.
            rootView.Text2.Text = string.Format(GetString(Resource.String.setting_find_device_with_ble_strength), RssiToBars(device.Rssi));
            // A grey secondary line at 13 units keeps signal strength less prominent than the
            // serial number.
            rootView.Text2.SetTextColor(new global::Android.Graphics.Color(144, 164, 174));
            rootView.Text2.TextSize = 13;

            return rootView;
        }

        private View RenderWifiRow(Activity context, WifiDetailsDto device)
        {
            var rootView = context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null) as TwoLineListItem;
            rootView.Text1.Text = device.SSID;
            rootView.Text2.Text = string.Format(GetString(Resource.String.setting_find_device_with_ble_strength), RssiToBars(device.RSSI));
            rootView.Text2.SetTextColor(new global::Android.Graphics.Color(144, 164, 174));
            rootView.Text2.TextSize = 13;

            return rootView;
        }
        /// <summary>
        /// The button's text and enabled state change together on the UI thread, so it shows
        /// "scanning" and cannot start a second scan while one is running.
        /// </summary>
        private void DisableScanButton()
        {
            RunOnUiThread(() =>
            {
                scanButton.SetText(Resource.String.scanning);
                scanButton.Enabled = false;
            });
        }

        private void EnableScanButton()
        {
            RunOnUiThread(() =>
            {
                scanButton.SetText(Resource.String.setting_find_device_with_ble_bt_scan_again);
                scanButton.Enabled = true;
            });
        }

        private void ShowDialog()
        {
            RunOnUiThread(() => spinnerDialog.Show());
        }

        private void StartActivityAndLogPageView(Intent intent, FindDevicePageResultEnum result)
        {
            // The page name is fixed as BleOnboardingStep1, and the elapsed time runs from
            // OnCreate. The event is logged before the next activity starts, and this activity is
            // not finished here.
            logger.TrackPageView("BleOnboardingStep1", pageViewStopWatch.Elapsed, ("PageResult", result.ToString()));
            StartActivity(intent);
        }
    }
}
