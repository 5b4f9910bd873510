/*
 * Drives the onboarding screen for an inverter reached over Bluetooth. It fetches an IoT hub key
 * from the cloud and sends it to the inverter, asks the Wi-Fi service to join the inverter's
 * network, and finds the inverter's local IP address. Each step is a reactive pipeline with its
 * own retry and user-prompt policy, and it appends '.', '✅' or '⚠' to its status line as it goes.
 * The steps are shared through PublishLast and gated on each other, and their order depends on
 * whether the phone has connectivity at start. When the IP, the cloud result and the Wi-Fi
 * confirmation are all in, the result handler stores the local connection in ConfigData, picks the
 * next activity and enables continue. One CompositeDisposable holds every subscription and is
 * cleared on destroy or on continue.
 */
using Android.App;
using Android.OS;
using System.Linq;
using System;
using LorviTix.Utilities;
using System.Reactive.PlatformServices;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using Newtonsoft.Json;
using Mobile.Services.BleOnboarding;
using System.Reactive;
using System.Net;
using System.Diagnostics;
using System.Reactive.Subjects;
using Plugin.BLE.Abstractions.Exceptions;
using System.Reactive.Disposables;
using Mobile.Services.Telemetry;
using Mobile.Services.Identity;
using ObviVex.App;
using ObviVex.App.Exceptions;
using ObviVex.App.Extensions;
using ObviVex.App.Framework.Commons;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;
using SeldeNex.SocketConnections;
using SeldeNex.App.Setting;
using Android.Net;
using Context = Android.Content.Context;
using System.Threading;
using Plugin.Connectivity;
using Unity;

namespace LorviTix
{
    [Activity(Label = "@string/ble_wificonnected_activity_title", Theme = "@style/Theme.QuanotiaMaterial", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class WifiConnectedActivity : Android.App.Activity
    {
        /// <summary>
        /// Target of the continue button. The result handlers replace it, so whichever value is set
        /// when the button is clicked is the one opened.
        /// </summary>
        public Android.Content.Intent NextActivity;

        /// <summary>
        /// Holds every subscription this page starts. Clear disposes them all, which happens in
        /// OnDestroy and again after continue navigates away.
        /// </summary>
        private CompositeDisposable PageEndLifeCycleEvent = new CompositeDisposable();
        private Android.Widget.Button continueButton;
        /// <summary>
        /// Status lines that UpdateUIWithProgress appends markers to, one per step: key retrieval
        /// and send, Wi-Fi join, and inverter lookup.
        /// </summary>
        private Android.Widget.TextView findInverterText, retreivingKeyText, wifiConnectionText;
        private IIoTAuthService authService;

        private DialogService dialogService;
        private IIdentityProvider identity;
        private ITelemetryLogger logger;
        /// <summary>
        /// Deserialized from the intent in OnCreate. It supplies the SSID, password, connected
        /// device, protocol version and start time that every step uses.
        /// </summary>
        private WifiConnectedDto model;
        private IOnboardingService onboardingService;
        private Stopwatch pageViewStopWatch;

        /// <summary>
        /// Overlay that either result handler hides once onboarding has finished.
        /// </summary>
        private Android.Views.View progress;
        private IWifiOnboardingService wifiOnboardingService;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ble_onboarding_step2);
            AndroidConstants.PushActivity(this);

            // The launching activity must put a JSON WifiConnectedDto under this extra. This line
            // runs outside the try block, so a missing or malformed extra fails OnCreate itself.
            model = JsonConvert.DeserializeObject<WifiConnectedDto>(Intent.Extras.GetString("WifiConnectedDto"));
            logger = IoCContainer.Instance.Resolve<ITelemetryLogger>();
            onboardingService = IoCContainer.Instance.Resolve<IOnboardingService>();
            dialogService = IoCContainer.Instance.Resolve<DialogService>();
            authService = IoCContainer.Instance.Resolve<IIoTAuthService>();
            wifiOnboardingService = IoCContainer.Instance.Resolve<IWifiOnboardingService>();
            identity = IoCContainer.Instance.Resolve<IIdentityProvider>();

            // Default destination until a result handler chooses another one.
            NextActivity = new Android.Content.Intent(this, typeof(MainActivity));

            ActionBar.Subtitle = string.Format(GetString(Resource.String.ble_wificonnected_activity_activitysubtitle), model.ConnectedDevice.SerialNumber, model.Ssid ?? "");

            var titleText = FindViewById<Android.Widget.TextView>(Resource.Id.titleText);
            titleText.SetText(string.Format(GetString(Resource.String.ble_wificonnected_activity_connect_phone_to_network), model.Ssid), Android.Widget.TextView.BufferType.Normal);
            retreivingKeyText = FindViewById<Android.Widget.TextView>(Resource.Id.retreivingKeyText);
            wifiConnectionText = FindViewById<Android.Widget.TextView>(Resource.Id.wifiConnectionText);
            findInverterText = FindViewById<Android.Widget.TextView>(Resource.Id.findInverterText);

            continueButton = FindViewById<Android.Widget.Button>(Resource.Id.continueButton);
            progress = FindViewById<Android.Views.View>(Resource.Id.progressOverlay);

            try
            {
                // Errors thrown while the pipelines are being wired are shown and logged here.
                // Errors raised later inside the pipelines go to their own handlers instead.
                InitializePageBehaviour();
            }
            catch (Exception e)
            {
                dialogService.DisplayErrorNotification(e);
                logger.TrackException(e);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes whatever is still running, such as the Wi-Fi polling and the inverter
            // search, when the page goes away.
            PageEndLifeCycleEvent.Clear();
            // Removes every telemetry processor except CoreTelemetryPropertiesProcessor instances.
            // This includes the IoTOnboardingSummaryProcessor that the success handler adds.
            logger.Processors.RemoveWhere(p => !(p is CoreTelemetryPropertiesProcessor));
        }

        /// <summary>
        /// Delay is start × base^(attempt+1), so even the first retry waits two steps. With 1000 ms
        /// and base 2, attempts 0, 1 and 2 wait 2000, 4000 and 8000 ms, and attempt 4 waits 32000
        /// ms.
        /// </summary>
        private static Func<int, TimeSpan> ExponentialBackoffStrategy(int startingDelayInMilliseconds, int @base = 2)
        {
            return zeroBasedAttemptNo => TimeSpan.FromMilliseconds(startingDelayInMilliseconds * Math.Pow(@base, zeroBasedAttemptNo + 1));
        }

        /// <summary>
        ///     Request system status data from web socket service
        /// </summary>
        private static IObservable<SystemStatus> RequestSystemStatus()
        {
            // Wraps the callback-based socket call in an observable. A response flagged NotValid
            // or lacking a SystemStatus becomes an error; otherwise the status is emitted once and
            // the sequence completes. The request is retried up to five times on the 2 s, 4 s, 8
            // s… backoff. Take(1) keeps the first status, and Replay(1).RefCount() lets concurrent
            // subscribers share one request and its result.
            return Observable.Create<SystemStatus>(
                observer =>
                {
                    var message = new SocketConnectionMessage
                    {
                        CMD = SocketConnectionCMD.SERVER_CONNTYPE_REQ_SYSTEMSTATUS
                    };

                    // Reads ServerIP and ServerPort from ConfigData when subscribed, so the
                    // inverter address must be stored first, as the success handler does.
                    SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
                        message, systemStatusResponse =>
                        {
                            if (systemStatusResponse.CMD == SocketConnectionCMD.NotValid ||
                                systemStatusResponse.SystemStatus == null)
                            {
                                observer.OnError(new Exception("Error: Socket Connection Response Invalid"));
                            }
                            else
                            {
                                observer.OnNext(systemStatusResponse.SystemStatus);
                                observer.OnCompleted();
                            }
                        }, e => { observer.OnError(e); }, -1);

                    return System.Reactive.Disposables.Disposable.Empty;
                }).RetryWith(maxRetries: 5, exponentialBackoffStrategy: ExponentialBackoffStrategy(1000)).Take(1).Replay(1).RefCount();
        }

        /// <summary>
        ///     Persist settings and status to ConfigData, HardwareSettings and CompatibilityHandler.
        /// </summary>
        private static void StoreSettingsAndStatus(InstallerSettings installerSettings, SystemStatus systemStatus)
        {
            // Installer settings and status are stored together, so this only runs after both
            // socket requests have succeeded.
            HardwareSettings.SetSingletonInstance(installerSettings, systemStatus);

            CompatibilityHandler.Instance.SyncSystemInformation(systemStatus);

            // Fetching new config later so set sync flag to false
            ConfigData.Instance.NeedToSyncDeviceSetting = false;
        }

        /// <summary>
        /// Fetches the hub key for the device serial through two nested policies. The first is
        /// given a UserFriendlyException filter and at most 10 retries confirmed through
        /// PromptForRetryOrThrowAsync, and ends in a RetryPolicyException. The second matches
        /// AuthTokenExpiryException with no limit and uses RenewTokenAndRetryPolicyAsync, which
        /// allows three credential attempts, as its onError step. Each emitted key adds a '.' to
        /// the key line.
        /// </summary>
        private IObservable<BleIoTHubConnectionRequestDto> GetConnectionStringInteractiveAsync()
        {
            return GetIotConnectionStringAsync(model.ConnectedDevice.SerialNumber)
                .Do(_ => UpdateUIWithProgress(retreivingKeyText, "."))
                .RetryWith(
                    ex => ex is UserFriendlyException,
                    maxRetries: 10,
                    exponentialBackoffStrategy: null,
                    onError: (e, _) => dialogService.PromptForRetryOrThrowAsync(e),
                    onCompleted: lastException => new RetryPolicyException("Network Operation Failed..", lastException))
                .RetryWith(
                    ex => ex is AuthTokenExpiryException,
                    maxRetries: int.MaxValue,
                    exponentialBackoffStrategy: null,
                    onError: (ex, _) => RenewTokenAndRetryPolicyAsync(ex, 3),
                    onCompleted: null);
        }
        
        /// <summary>
        /// Maps the cloud response to the compact request sent to the inverter: H carries HostName
        /// and S carries IotHubPrimaryKey.
        /// </summary>
        private IObservable<BleIoTHubConnectionRequestDto> GetIotConnectionStringAsync(string serialNumber)
        {
            return authService.GetIoTConnectionInfo(serialNumber)
                .Select(apiResponse => new BleIoTHubConnectionRequestDto
                {
                    H = apiResponse.HostName, S = apiResponse.IotHubPrimaryKey
                });
        }

        private void InitializePageBehaviour()
        {
            // Started when the pipelines are wired and read on continue, so the tracked page view
            // covers the whole onboarding wait.
            pageViewStopWatch = Stopwatch.StartNew();

            // Only the first click is handled. It ends the Bluetooth session, logs the page view,
            // opens whatever NextActivity holds at that moment, then disposes all page
            // subscriptions.
            Observable.FromEventPattern(ev => continueButton.Click += ev, ev => continueButton.Click -= ev)
                .Take(1)
                .Subscribe(async _ =>
                {
                    await onboardingService.Disconnect();
                    
                    logger.TrackPageView("BleOnboardingStep3", pageViewStopWatch.Elapsed);
                    StartActivity(NextActivity);
                    PageEndLifeCycleEvent.Clear();
                });

            // PublishLast makes the key fetch one shared run whose last value replays to late
            // subscribers. Nothing starts until Connect or the gating below triggers it.
            var iotConnectionInfo = GetConnectionStringInteractiveAsync().PublishLast();
            // Sends each fetched key to the inverter. Any failure, including a failed key fetch,
            // becomes (false, error) with a '⚠', so errors never leave this stream; the result
            // handler and the inverter search both depend on that.
            var getIoTStatus = Observable.SelectMany(iotConnectionInfo, SendIoTConnectionProcessAsync)
                .Do(_ => UpdateUIWithProgress(retreivingKeyText, "✅"))
                .Catch<(bool, Exception), Exception>(e =>
                {
                    UpdateUIWithProgress(retreivingKeyText, "⚠");
                    return Observable.Return((false, e));
                })
                .PublishLast();

            // Emits whether the key fetch succeeds or fails, with a failure turned into null. This
            // makes it a "key step has ended" signal for gating the Wi-Fi work.
            var operationAbort = iotConnectionInfo
                .Catch<BleIoTHubConnectionRequestDto, Exception>(_ => Observable.Return((BleIoTHubConnectionRequestDto)null));

            // Polls every 3 s, starting at once, until the phone reports the target SSID, then
            // marks the step, shows a toast and holds the value for 10 s more. Example: a match at
            // the t = 9 s check emits at t = 19 s. Timeout sits before Delay, so only the search
            // counts toward the 30 s. On expiry the error becomes a manual-connect
            // UserFriendlyException, passed to an unlimited RetryWith that shows it in an alert.
            var wifiConnectedEvent = Observable
                .Interval(TimeSpan.FromSeconds(3))
                .StartWith(0)
                .Where(_ => IsPhoneConnectedToSsid(model.Ssid))
                .Take(1)
                .Do(_ => UpdateUIWithProgress(wifiConnectionText, "✅"))
                .Do(_ => dialogService.DisplayToast($"Connected to {model.Ssid}."))
                .Timeout(TimeSpan.FromSeconds(30))
                .Delay(TimeSpan.FromSeconds(10))
                .Catch<long, TimeoutException>(e => Observable.Throw<long>(new UserFriendlyException(
                        $"Please connect to {model.Ssid} manually using android system settings.", e)))
                .RetryWith(
                    maxRetries: int.MaxValue,
                    exponentialBackoffStrategy: null,
                    onError: (e, _) => dialogService.DisplayAlert(e, "Ok"),
                    onCompleted: null)
                .PublishLast();

            // With connectivity at start, the key fetch and send begin immediately. The Wi-Fi join
            // and its polling are gated on operationAbort, so the network is only switched after
            // the key fetch has ended, whether it succeeded or not.
            if (CrossConnectivity.Current.IsConnected)
            {
                iotConnectionInfo.Connect().DisposeWith(PageEndLifeCycleEvent);
                getIoTStatus.Connect().DisposeWith(PageEndLifeCycleEvent);
                // Join errors are swallowed here; whether the join worked is judged only by
                // wifiConnectedEvent's polling.
                wifiOnboardingService.ConnectToWifiOrThrow(model.Ssid, model.Password)
                    .DelaySubscriptionUntil(operationAbort)
                    .OnErrorResumeNext(Observable.Empty<Unit>())
                    .Subscribe()
                    .DisposeWith(PageEndLifeCycleEvent);

                wifiConnectedEvent
                    .DelaySubscriptionUntil(operationAbort)
                    .DisposeWith(PageEndLifeCycleEvent);
            }
            else
            {
                // Without connectivity, the Wi-Fi join starts first, and the key fetch and send
                // are gated on wifiConnectedEvent instead.
                wifiOnboardingService.ConnectToWifiOrThrow(model.Ssid, model.Password)
                    .OnErrorResumeNext(Observable.Empty<Unit>())
                    .Subscribe().DisposeWith(PageEndLifeCycleEvent);

                wifiConnectedEvent.Connect().DisposeWith(PageEndLifeCycleEvent);
                iotConnectionInfo.DelaySubscriptionUntil(wifiConnectedEvent).DisposeWith(PageEndLifeCycleEvent);
                getIoTStatus.DelaySubscriptionUntil(wifiConnectedEvent).DisposeWith(PageEndLifeCycleEvent);
            }

            // Protocol version 0 only port-scans, after Wi-Fi is confirmed. It retries up to 3
            // times, 5 s apart, while the error is a UserFriendlyException with ShouldRetryAction
            // set, then applies a 2-minute timeout, then user-prompted retries. Other versions
            // wait for getIoTStatus, ask the inverter over Bluetooth with two retries 100 ms
            // apart, and fall back to a gated port scan. Any failure is wrapped as "Finding
            // inverter on local network failed" and offered for retry.
            IObservable<IPAddress> findInverter = model.InverterMetadata.BleProtocolVersion switch
            {
                0 => wifiOnboardingService.GetLocalIpAddressViaPortScanAsync(model.ConnectedDevice.SerialNumber).SubscribeOn(TaskPoolScheduler.Default)
                    .Do(_ => UpdateUIWithProgress(findInverterText, "."))
                    .RetryWith(e => e is UserFriendlyException { ShouldRetryAction: true },
                        maxRetries: 3, _ => TimeSpan.FromSeconds(5))
                    .Select(x => x.Ip)
                    .Timeout(TimeSpan.FromMinutes(2))
                    .RetryWith(maxRetries: int.MaxValue, onError: (e, _) => dialogService.PromptForRetryOrThrowAsync(e),
                        onCompleted: e => new UserFriendlyException("Finding inverter on local network failed", e))
                    .Do(_ => UpdateUIWithProgress(findInverterText, "✅"), e => UpdateUIWithProgress(findInverterText, "⚠"))
                    .DelaySubscriptionUntil(wifiConnectedEvent),
                _ => onboardingService
                    .GetLocalIpAddressAsync(model.ConnectedDevice)
                    .Do(_ => UpdateUIWithProgress(findInverterText, "."))
                    .RetryWith(maxRetries: 2, exponentialBackoffStrategy: _ => TimeSpan.FromMilliseconds(100))
                    .Catch<IPAddress, Exception>(e => wifiOnboardingService
                        // Fallback, in case ble methods failed, try port scan.
                        .GetLocalIpAddressViaPortScanAsync(model.ConnectedDevice.SerialNumber)
                        .SubscribeOn(TaskPoolScheduler.Default)
                        .Do(_ => UpdateUIWithProgress(findInverterText, "."))
                        .Select(x => x.Ip)
                        .Timeout(TimeSpan.FromMinutes(2))
                        .DelaySubscriptionUntil(wifiConnectedEvent))
                    .Catch<IPAddress, Exception>(e => Observable.Throw<IPAddress>(
                        new UserFriendlyException("Finding inverter on local network failed.", e)))
                    .RetryWith(
                        maxRetries: int.MaxValue,
                        onError: (e, _) => dialogService.PromptForRetryOrThrowAsync(e),
                        onCompleted: null)
                    .Do(_ => UpdateUIWithProgress(findInverterText, "✅"), e => UpdateUIWithProgress(findInverterText, "⚠"))
                    .DelaySubscriptionUntil(getIoTStatus)
            };

            // The handler first runs once the IP, the IoT result and the Wi-Fi confirmation have
            // each produced a value. SynchronizationContext.Current is captured here, on the
            // thread running OnCreate, so the handler can touch views.
            findInverter.CombineLatest(getIoTStatus, wifiConnectedEvent,
                    (ip, iotStatus, _) => (ip, iotStatus))
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(result =>
                {
                    // Records start time, cloud success flag and cloud error for later telemetry;
                    // OnDestroy removes this processor again. The success event is tracked
                    // whenever an IP is found, even if the cloud step failed.
                    logger.Processors.Add(new IoTOnboardingSummaryProcessor(model.StartTime, result.iotStatus.Item1,
                        result.iotStatus.Item2));
                    logger.TrackEvent("DeviceOnboardedSucceeded");

                    var ip = result.ip;
                    // Item1 is the cloud flag from getIoTStatus. Version 0 inverters always yield
                    // false, so they always go to the network settings page and get the
                    // confirmation alert.
                    if (result.iotStatus.Item1) // success
                    {
                        // Users who are not logged-in installers land on the main page's status
                        // tab; installers go to SettingInstallerSettingCountry.
                        if (!identity.IsLoggedIn || !identity.IsUserInstaller)
                        {
                            ConfigData.Instance.CurrentUITabIndex = (int)ConfigData.TabOrder.STATUS_TAB;
                            NextActivity = new Android.Content.Intent(this, typeof(MainActivity));
                        }
                        else
                        {
                            NextActivity = new Android.Content.Intent(this, typeof(SettingInstallerSettingCountry));
                        }
                    }
                    else
                    {
                        NextActivity = new Android.Content.Intent(this, typeof(SettingNetworkSettingActivity));

                        // display warning
                        dialogService.DisplayAlert("Confirm Cloud Connection", "Press continue and confirm cloud connection is enabled before proceeding.", "Ok").Subscribe().DisposeWith(PageEndLifeCycleEvent);
                    }

                    // Stores the found inverter, with the default port, as the local connection
                    // target. RequestInstallerSettings and RequestSystemStatus read these values,
                    // so this must come before them.
                    ConfigData.Instance.ServerIP = ip.ToString();
                    ConfigData.Instance.ServerPort = ConfigData.s_default_server_port;
                    ConfigData.Instance.WebAPISyncSN = model.ConnectedDevice.SerialNumber;
                    ConfigData.AddFoundDevice(ConfigData.Instance.WebAPISyncSN, ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort.ToString());

                    ConfigData.Instance.DeviceConnectionType = DeviceConnectionType.LOCAL_NETWORK;
                    ConfigData.Instance.PreferCloudConnection = false;

                    // Fetch new config
                    ConfigData.Instance.NeedToSyncDeviceSetting = true;
                    ConfigData.Instance.NeedToSyncDeviceConfig = true;
                    HardwareStatusHandler.Instance.ContinueBackgroundUpdate();

                    try
                    {
                        // Fire-and-forget: fetches installer settings, then system status, over
                        // the local socket and stores both. Failures after their retries are
                        // ignored, and the subscription isn't tied to the page, so it can finish
                        // after navigation. The catch only covers exceptions thrown while setting
                        // up.
                        RequestInstallerSettings()
                            .SelectMany(_ => RequestSystemStatus(), (settings, status) => (settings, status))
                            .Subscribe(pair => { StoreSettingsAndStatus(pair.settings, pair.status); },
                                e => { });
                    }
                    catch
                    {
                        // ignore
                    }

                    // Continue becomes usable only after ConfigData and NextActivity have been set
                    // above.
                    continueButton.Enabled = true;
                    progress.Visibility = Android.Views.ViewStates.Invisible;
                }, e =>
                {
                    // display warning
                    dialogService.DisplayAlert("Cloud Connection Issue", "Find the inverter manually using the \"Find existing inverter\" -> \"Local\" option", "Ok").Subscribe().DisposeWith(PageEndLifeCycleEvent);

                    // getIoTStatus catches its own errors, so a failure here comes from the
                    // inverter search or the Wi-Fi stream. The user is then sent to the manual
                    // device scan page.
                    logger.TrackEvent("DeviceOnboardedFailed");
                    logger.TrackException(e);
                    NextActivity = new Android.Content.Intent(this, typeof(SettingFindDeviceScanDevice));
                    progress.Visibility = Android.Views.ViewStates.Invisible;
                    continueButton.Enabled = true;
                })
                .DisposeWith(PageEndLifeCycleEvent);
        }
        // Checks that the phone is connected to the given wifi network
        private bool IsPhoneConnectedToSsid(string ssid)
        {
            // Both checks must pass: a Wi-Fi transport must be active, and the reported SSID must
            // match exactly in an ordinal, case-sensitive comparison. If the SSID can't be read,
            // the result is false.
            var isWifiConnected = Plugin.Connectivity.CrossConnectivity.Current.ConnectionTypes
                .Contains(Plugin.Connectivity.Abstractions.ConnectionType.WiFi);

            var isSsidConnected = wifiOnboardingService.TryGetCurrentSsid(out var currentSsid) && currentSsid == ssid;

            return isWifiConnected && isSsidConnected;
        }

        /// <summary>
        ///     Prompt user for login credentials.
        ///     Retry policy will be refreshed after successfully authenticating with api.
        /// </summary>
        /// <param name="exception">An exception triggering this offer to retry.</param>
        /// <param name="maxRetries">The number of times to retry validating credentials.</param>
        private IObservable<string> RenewTokenAndRetryPolicyAsync(Exception exception, int maxRetries)
        {
            // Base case of the recursion: once the allowed attempts are used up, the last error is
            // rethrown. Example: a call with 3 and three invalid logins recurses to 2, 1, then 0,
            // which throws the third InvalidLoginCredentialException.
            if (maxRetries == 0)
            {
                return Observable.Throw<string>(exception);
            }

            // Prompts with the stored cloud username, then exchanges the credentials for a
            // refreshed token. The cancellation token is passed on, so unsubscribing can cancel
            // the request. A bad login recurses with one attempt fewer, and UserFriendlyException
            // errors get user-prompted retries with no limit.
            return dialogService.PromptForUsernameAndPassword(exception,
                    ConfigData.Instance.CloudUsername)
                .SelectMany((credentials, _, ct) => authService.RefreshApiTokenAsync(credentials.email,
                    credentials.password,
                    ct))
                .Do(_ => UpdateUIWithProgress(retreivingKeyText, "."))
                .Catch<string, InvalidLoginCredentialException>(error =>
                    RenewTokenAndRetryPolicyAsync(error, maxRetries - 1))
                .RetryWith(
                    ex => ex is UserFriendlyException,
                    maxRetries: int.MaxValue,
                    exponentialBackoffStrategy: null,
                    onError: (e, _) => dialogService.PromptForRetryOrThrowAsync(e),
                    onCompleted: null);
        }
        
        /// <summary>
        ///     Request installer setting (SystemSetting) data from web socket service
        /// </summary>
        private IObservable<InstallerSettings> RequestInstallerSettings()
        {
            // Uses the same socket pattern and retry policy as RequestSystemStatus, but only a
            // NotValid command is rejected, so a response without an InstallerSetting emits null.
            return Observable.Create<InstallerSettings>(
                observer =>
                {
                    var message = new SocketConnectionMessage
                    {
                        CMD = SocketConnectionCMD.SERVER_CONNTYPE_REQ_SYSTEMSETTING
                    };

                    SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
                        message, installerSettingResponse =>
                        {
                            if (installerSettingResponse.CMD == SocketConnectionCMD.NotValid)
                            {
                                observer.OnError(new Exception("Error: Socket Connection Response Invalid"));
                            }
                            else
                            {
                                observer.OnNext(installerSettingResponse.InstallerSetting);
                                observer.OnCompleted();
                            }
                        }, e => { observer.OnError(e); }, -1);

                    return System.Reactive.Disposables.Disposable.Empty;
                }).RetryWith(maxRetries: 5, exponentialBackoffStrategy: ExponentialBackoffStrategy(1000)).Take(1).Replay(1).RefCount();
        }

        /// <summary>
        /// Turns one hub key into a cloud result: (true, null) when the inverter reports
        /// IoTConnectionSucceeded. Version 0 gets the key but no confirmation. Later versions send
        /// the key, wait 15 s, then watch IoT updates for up to 10 s; a timeout reruns the whole
        /// sequence once. Bluetooth disconnect, read, discovery and timeout errors are renamed into
        /// user-facing errors and offered for retry.
        /// </summary>
        private IObservable<(bool, Exception)> SendIoTConnectionProcessAsync(
            BleIoTHubConnectionRequestDto connectionString)
        {
            /* BLE version 0 is a simple send */
            if (model.InverterMetadata.BleProtocolVersion == 0)
            {
                // Retries the send up to five times, 100 ms apart.
                return SendIoTHubConnectionStringAsync(connectionString)
                    .Do(_ => UpdateUIWithProgress(retreivingKeyText, "."))
                    .RetryWith(maxRetries: 5, exponentialBackoffStrategy: _ => TimeSpan.FromMilliseconds(100))
                    .Select(_ => (false, (Exception)new UserFriendlyException("Cloud Connection confirmation step skipped."))); //User cannot skip, but in order to be able to log how many users skip it, we need this roundabout way.
            }
                
            // Step 1.) Wait for the inverter to attempt iothub connection...
            // Step 2.) Wait to receive updated iot hub status from inverter..
            // Step 3.) Check connection success state and error state
            return SendIoTHubConnectionStringAsync(connectionString)
                .Do(_ => UpdateUIWithProgress(retreivingKeyText, "."))
                .RetryWith(maxRetries: 5, exponentialBackoffStrategy: _ => TimeSpan.FromMilliseconds(100))
                .Delay(TimeSpan.FromSeconds(15)).SelectMany(_ =>
                    onboardingService.GetIoTUpdatesAsync(model.ConnectedDevice)
                        .Where(x => x.StatusCode == QuanotiaBluetoothResponseTypes.IoTConnectionSucceeded)
                        .Take(1)
                        .Timeout(TimeSpan.FromSeconds(10)))
                .Do(_ => UpdateUIWithProgress(retreivingKeyText, "."))
                .RetryWith(
                    ex => ex is TimeoutException,
                    maxRetries: 1,
                    exponentialBackoffStrategy: _ => TimeSpan.FromMilliseconds(100),
                    onError: null,
                    onCompleted: null)
                // wrap exceptions with friendly message so UI can show the user, for various possible reasons
                .Catch<OnboardingStatusDto, Exception>(ex => Observable.Throw<OnboardingStatusDto>(
                    ex is DeviceConnectionException ? new UserFriendlyException("Bluetooth Device Disconnected", ex) { Description = EnsureCloseToInverterMessage } :
                    ex is CharacteristicReadException ? new UserFriendlyException("Bluetooth Read/Write Error", ex) { Description = EnsureCloseToInverterMessage } :
                    ex is DeviceDiscoverException ? new UserFriendlyException("Bluetooth Discovery Error", ex) { Description = EnsureCloseToInverterMessage } :
                    ex is TimeoutException ? new UserFriendlyException("Bluetooth Operation Timed Out", ex) { Description = EnsureCloseToInverterMessage } :
                    ex)) // the rest
                .RetryWith(
                    ex => ex is UserFriendlyException,
                    maxRetries: int.MaxValue,
                    exponentialBackoffStrategy: null,
                    onError: (e, _) => dialogService.PromptForRetryOrThrowAsync(e),
                    onCompleted: null)
                .Select(_ => (true, (Exception)null));

            IObservable<BleAdvertisementDto> SendIoTHubConnectionStringAsync(BleIoTHubConnectionRequestDto info)
            {
                // Defer calls the service again on every subscription, so each resubscription by
                // the retry policies makes a fresh send. The timeout retry reruns the whole chain,
                // including this send and the 15 s wait, so one timeout adds roughly 25 s more.
                return Observable.Defer(() => onboardingService.SendIoTHubConnectionStringAsync(model.ConnectedDevice, info));
            }
        }

        /// <summary>
        /// Shared description attached to the Bluetooth errors renamed in
        /// SendIoTConnectionProcessAsync.
        /// </summary>
        const string EnsureCloseToInverterMessage = "Ensure you're standing close to the inverter. You may need to try this operation again.";

        private void UpdateUIWithProgress(Android.Widget.TextView text, string update)
        {
            // Pipelines emit on timer and task-pool threads, so the text is appended on the UI
            // thread. Markers accumulate, so a line can end up reading "...✅".
            RunOnUiThread(() => { text.Append(update); });
        }
    }
}
