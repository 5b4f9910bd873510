/*
 * Fills three text views once, at creation. It shows the app version read from the package
 * manager, plus the inverter serial number and firmware version taken from the ready hardware
 * status. The values are not refreshed while the screen stays open.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SeldeNex.App.Framework.Commons;

namespace LorviTix
{
    /// <summary>
    /// Shows the app version, and the serial number and firmware version of the connected
    /// inverter ("-" while no status is ready).
    /// </summary>
    [Activity(Label = "@string/setting_version", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingVersionActivity : ActivityWithBackButton
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.setting_version);
            Start();
        }

        private void Start()
        {
            // Same "name(code)" form as IoCContainer builds for telemetry.
            PackageInfo package_info = PackageManager.GetPackageInfo(PackageName, 0);
            // Example: version name "2.1" with version code 21 is shown as "2.1(21)".
            string app_version = string.Format("{0}({1})", package_info.VersionName, package_info.VersionCode);

            string serial = "-", firmware = "-";
            // If the callback does not run, or the inverter or one of its fields is null, the "-"
            // defaults are shown.
            HardwareStatusHandler.Instance.WorkWithReadyStatus((status) => {
                serial = status.Inverter?.InverterSN ?? "-";
                firmware = status.Inverter?.FirmwareVersion ?? "-";
            });

            FindViewById<TextView>(Resource.Id.version_app).Text = string.Format(GetString(Resource.String.setting_version_app), app_version);
            FindViewById<TextView>(Resource.Id.version_serial).Text = string.Format(GetString(Resource.String.setting_version_serial), serial);
            FindViewById<TextView>(Resource.Id.version_firmware).Text = string.Format(GetString(Resource.String.setting_version_firmware), firmware);
        }

        protected override bool OnBackButtonPressed()
        {
            // Back opens the main screen rather than the screen that led here.
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            return base.OnBackButtonPressed();
        }
    }
}
