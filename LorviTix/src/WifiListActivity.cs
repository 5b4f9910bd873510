/*
 * Shows the Wi-Fi networks a connected Bluetooth device reported and sends the chosen network's
 * credentials to that device. OnCreate rebuilds the screen's state from WifiListDto JSON passed in
 * the launching intent and resolves its services. A request is built by ConfirmPasswordWithDialog,
 * sent by SendOnboardingRequestAsync, and confirmed by GetOnboardUpdate. NavigateToNextActivity
 * then passes the SSID, password and device data to WifiConnectedActivity. A single spinner dialog
 * is shown and hidden through ToggleDialog, and PageEndLifeCycleEvent is cleared in OnDestroy.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mobile.Services.BleOnboarding;
using Mobile.Services.Telemetry;
using Newtonsoft.Json;
using LorviTix.BleUtilities;
using LorviTix.Utilities;
using ObviVex.App.Exceptions;
using ObviVex.App.Extensions;
using Unity;
using Observable = System.Reactive.Linq.Observable;

namespace LorviTix
{
    [Activity(Label = "@string/ble_wifilist_activity_title", Theme = "@style/Theme.QuanotiaMaterial", ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class WifiListActivity : Activity
    {
        /// <summary>
        /// Shared spinner used by ToggleDialog and the failure handlers; it must be assigned before
        /// ToggleDialog runs, or the posted action dereferences null.
        /// </summary>
        private AlertDialog dialog;
        private WifiListDto model;
        private DialogService dialogService;
        private ITelemetryLogger logger;
        private IOnboardingService onboardingService;
        private System.Diagnostics.Stopwatch pageViewStopWatch;
        /// <summary>
        /// Clear in OnDestroy disposes every item held here, ending work tied to this screen.
        /// </summary>
        private CompositeDisposable PageEndLifeCycleEvent = new CompositeDisposable();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AndroidConstants.PushActivity(this);

            SetContentView(Resource.Layout.wifi_list);
            // The launching activity must supply the "WifiListDto" extra as JSON; without it this
            // line throws before any service is resolved.
            model = JsonConvert.DeserializeObject<WifiListDto>(this.Intent.Extras.GetString("WifiListDto"));
            logger = IoCContainer.Instance.Resolve<ITelemetryLogger>();
            onboardingService = IoCContainer.Instance.Resolve<IOnboardingService>();
            dialogService = IoCContainer.Instance.Resolve<DialogService>();
            ActionBar.Title = GetString(Resource.String.ble_wifilist_activity_title);
            // When Metadata is null, nothing follows "Version: " in the subtitle.
            ActionBar.Subtitle = string.Format(GetString(Resource.String.ble_wifilist_activity_subtitle), $"{model.ConnectedDevice.SerialNumber} Version: {model.Metadata?.ROSSVersion}");

            // Started at creation so the page view logged in NavigateToNextActivity measures time
            // spent on this screen.
            pageViewStopWatch =  System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Errors while wiring events are logged rather than rethrown, so the screen still
                // opens.
                BindEvents();
            }
            catch (Exception e)
            {
                logger.TrackException(e);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PageEndLifeCycleEvent.Clear();
        }

        private IObservable<WifiConnectionRequestDto>
            ConfirmPasswordWithDialog(string ssid)
        {
            // The dialog starts with an empty password; its result becomes P and the SSID becomes
            // S.
            return new DialogService(this)
                .ConfirmPasswordWithDialog(ssid, "")
                .Select(x => new WifiConnectionRequestDto
                {
                    S = ssid,
                    P = x
                });
        }

        private AlertDialog CreateSpinnerDialog(int resId)
        {
            var dialogView = LayoutInflater.Inflate(Resource.Layout.ProgressSpinnerDialog, null);
            var dialogBuilder = new Android.App.AlertDialog.Builder(this);
            dialogBuilder.SetView(dialogView);
            dialogBuilder.SetTitle(resId);
            // Not cancelable, so the user cannot dismiss it; only ToggleDialog(false) removes it.
            dialogBuilder.SetCancelable(false);
            return dialogBuilder.Create();
        }

        private void DisplayToast(int resId)
        {
            // Toasts are posted to the UI thread because callers run inside Rx pipelines.
            RunOnUiThread(() => { Toast.MakeText(this, resId, ToastLength.Long).Show(); });
        }

        private IObservable<OnboardingStatusDto> GetOnboardUpdate(int attemptNo)
        {
            return onboardingService
                .GetUpdatesAsync(model.ConnectedDevice)
                .Where(x => x.StatusCode == QuanotiaBluetoothResponseTypes.OnboardInverterAttempt)
                .Take(1)
                .Timeout(TimeSpan.FromSeconds(30))
                .Catch((Exception e) =>
                {
                    DisplayToast(Resource.String.BleWifiList_ModemConnectionTimeout);
                    // Hides the spinner and completes the sequence empty, so no navigation follows
                    // for this attempt.
                    ToggleDialog(false);
                    logger.TrackException(e, ("AttemptNo", attemptNo));
                    return Observable.Empty<OnboardingStatusDto>();
                });
        }
        
        private void NavigateToNextActivity((WifiConnectionRequestDto wifiDto, int attemptNo) dto)
        {
            var intent = new Intent(this, typeof(WifiConnectedActivity));
            intent.PutExtra("WifiConnectedDto", JsonConvert.SerializeObject(new WifiConnectedDto
            {
                Ssid = dto.wifiDto.S,
                Password = dto.wifiDto.P,
                ConnectedDevice = model.ConnectedDevice,
                InverterMetadata = model.Metadata,
                StartTime = model.StartTime
            }));

            logger.TrackPageView(
                "BleOnboardingStep2", 
                pageViewStopWatch.Elapsed, 
                ("AttemptNo", dto.attemptNo + 1));

            // The spinner is dismissed before the next activity starts so it does not stay on
            // screen.
            ToggleDialog(false);
            this.StartActivity(intent);
        }

        private View RenderWifiRow(Activity context, InverterWifiAdapterDto device)
        {
            var view = context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);

            var label = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            label.TextSize = 20;
            // Padding values are in pixels.
            label.SetPadding(24, 24, 24, 24);
            label.Text = device.Ssid;
            
            return view;

        }

        private IObservable<(WifiConnectionRequestDto, int attemptNo)> SendOnboardingRequestAsync(WifiConnectionRequestDto request, int attempt)
        {
            return onboardingService
                .SendOnboardRequestAsync(model.ConnectedDevice, request)
                .Retry(3)
                .Catch(((Exception e) =>
                {
                    logger.TrackException(e, ("Correlation", "OnboardingRequest"), ("AttemptNo", attempt));
                    DisplayToast(Resource.String.BleWifiList_FailedToSendModemCredentials);
                    return Observable.Empty<WifiConnectionRequestDto>();
                }))
                .Delay(TimeSpan.FromSeconds(5))
                .SelectMany((result, attemptNo) =>
                    GetOnboardUpdate(attemptNo).Select(_ =>
                        (result, attemptNo)))
                .Retry(1);
        }

        private void ToggleDialog(bool show)
        {
            RunOnUiThread(() =>
            {
                // Both Show and Dismiss run inside the posted action, so background callers can
                // toggle the dialog.
                if (show)
                    dialog.Show();
                else
                    dialog.Dismiss();
            });
        }

        
    }
}
