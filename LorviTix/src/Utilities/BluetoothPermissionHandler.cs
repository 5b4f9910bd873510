/*
 * Requests the location and Bluetooth runtime permissions needed for a scan and reports the
 * outcome through a replayed observable that carries one value or one error.
 * CheckAndRequestPermission either emits at once, when the SDK is below 23 or all four permissions
 * are already held, or asks the OS. In the second case the activity must forward its permission
 * callback to HandlePermissionRequestResponse. Both grant paths check that a location provider is
 * on and, if not, show an alert that opens location settings, while still emitting the grant. The
 * subject completes after its first result, so later results on the same instance are dropped.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using ObviVex.App.Exceptions;

namespace LorviTix.Utilities
{
    public class BluetoothPermissionHandler
    {
        const string permissionGroup = "android.permission-group.LOCATION";

        readonly Activity CurrentActivity;
        readonly DialogService dialogService;

        public readonly IObservable<bool> OnPermissionGranted;
        public readonly LocationManager LocationManager;
        /// <summary>
        /// Tags the request made by RequestPermission so HandlePermissionRequestResponse can ignore
        /// callbacks that belong to other requests.
        /// </summary>
        public const int BluetoothPermissionRequestCode = 12345678;

        /// <summary>
        /// A ReplaySubject keeps the result, so a subscriber that arrives after the answer still
        /// receives the value or the error.
        /// </summary>
        readonly ISubject<bool> PermissionRequestResponseSubject = new ReplaySubject<bool>();

        /// <summary>
        /// RequestPermission passes this array unchanged, which is what lets EmitPermissionDenied
        /// read results by position.
        /// </summary>
        readonly string[] Permissions = {
                        Manifest.Permission.AccessCoarseLocation, // Needed for bluetooth & wifi scan
                        Manifest.Permission.AccessFineLocation, // Needed for bluetooth & wifi scan
                        Manifest.Permission.Bluetooth, // Needed for bluetooth scan
                        Manifest.Permission.BluetoothAdmin // Needed for bluetooth scan
        };

        public BluetoothPermissionHandler(Activity currentActivity, DialogService dialogService)
        {
            CurrentActivity = currentActivity;
            OnPermissionGranted = PermissionRequestResponseSubject.AsObservable();
            this.dialogService = dialogService;
            LocationManager = (LocationManager)currentActivity.GetSystemService(Context.LocationService);
        }

        public void HandlePermissionRequestResponse(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode != BluetoothPermissionRequestCode)
            {
                return;
            }

            // An empty result array counts as denial, and one denied entry out of four is enough
            // to fail the whole request.
            if (grantResults.Length == 0 || grantResults.Any(x => x == Permission.Denied))
            {
                EmitPermissionDenied(grantResults);
            }
            else
            {
                EmitPermissionGranted(alreadyGranted: false);
            }
        }

        public void CheckAndRequestPermission()
        {
            // Below API 23 permissions are granted at install time, so no runtime request is made
            // and the grant is emitted with alreadyGranted true.
            if ((int)Build.VERSION.SdkInt >= 23 && !HasPermissionAlreadyBeenGranted())
            {
                RequestPermission();
            }
            else
            {
                EmitPermissionGranted(alreadyGranted: true);
            }

        }

        void EmitPermissionGranted(bool alreadyGranted)
        {
            // The location check does not hold back the result: the alert is shown and the grant
            // is still emitted straight after.
            if (!IsLocationEnabled())
            {
                dialogService.DisplayAlert("Location Services Disabled", "To scan for bluetooth and wifi devices we need location services enabled.", "Go to Settings")
                    .Subscribe(_ =>
                    {
                        var intent = new Android.Content.Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        CurrentActivity.StartActivity(intent);
                    });
            }

            // Emits true when no dialog was needed and false after the user granted. Completing
            // right after turns any later emit on this instance into a no-op.
            PermissionRequestResponseSubject.OnNext(alreadyGranted);
            PermissionRequestResponseSubject.OnCompleted();
        }

        void EmitPermissionDenied(Permission[] grantResults)
        {
            // Assumes grantResults is in the order of Permissions. A shorter array, such as from a
            // cancelled request, leaves the missing entries null.
            var exceptionData = new System.Collections.Generic.Dictionary<string, object>
            {
                { Manifest.Permission.AccessCoarseLocation, grantResults.Cast<Permission?>().ElementAtOrDefault(0) },
                { Manifest.Permission.AccessFineLocation, grantResults.Cast<Permission?>().ElementAtOrDefault(1) },
                { Manifest.Permission.Bluetooth, grantResults.Cast<Permission?>().ElementAtOrDefault(2) },
                { Manifest.Permission.BluetoothAdmin, grantResults.Cast<Permission?>().ElementAtOrDefault(3) },
            };

            // Denial arrives as OnError rather than as a false value, so subscribers must handle
            // the error path. The per-permission results travel in Exception.Data.
            PermissionRequestResponseSubject.OnError(new UserFriendlyException("Bluetooth onboarding requires the 'Location' permission, use Android OS App settings to re-enable.")
            {
                Data = exceptionData
            });
        }

        bool HasPermissionAlreadyBeenGranted()
        {
            bool hasBluetooth = CurrentActivity.CheckSelfPermission(Manifest.Permission.Bluetooth) == Permission.Granted;
            bool hasBluetoothAdmin = CurrentActivity.CheckSelfPermission(Manifest.Permission.BluetoothAdmin) == Permission.Granted;
            bool hasFineLocation = CurrentActivity.CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Permission.Granted;
            bool hasCoarseLocation = CurrentActivity.CheckSelfPermission(Manifest.Permission.AccessCoarseLocation) == Permission.Granted;

            // All four permissions must be granted; missing any one sends
            // CheckAndRequestPermission into a new request.
            return hasBluetooth && hasBluetoothAdmin && hasFineLocation && hasCoarseLocation;
        }

        void RequestPermission()
        {
            // When the OS asks for a rationale, the explanation alert is shown first, and the
            // request goes out only after its button is pressed.
            if (CurrentActivity.ShouldShowRequestPermissionRationale(Manifest.Permission.AccessFineLocation))
            {
                dialogService.DisplayAlert("Permission Request", "The new onboarding experience requires bluetooth access which is under the location group of permissions.", "Ok")
                    .Subscribe(_ =>
                    {
                        CurrentActivity.RequestPermissions(Permissions, BluetoothPermissionRequestCode);
                    });
            }
            else
            {
                CurrentActivity.RequestPermissions(Permissions, BluetoothPermissionRequestCode);
            }
        }

        public bool IsLocationEnabled()
        {
            // Location counts as enabled when either the network provider or the GPS provider is
            // on.
            return LocationManager.IsProviderEnabled(LocationManager.NetworkProvider) || LocationManager.IsProviderEnabled(LocationManager.GpsProvider);
        }
    }
}
