/*
 * Settings tab that, each time it starts, flags device data for resync, resumes background
 * hardware updates and records itself as the current tab. Click handlers for its buttons, each
 * opening a settings activity, are attached once per inflated view. OnCreateView clears a flag,
 * and the first OnStart after that wires the handlers and sets which buttons are visible.
 * Visibility depends on the saved connection type and the user's access level. It is computed only
 * at that first OnStart, not when the same view starts again.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using SeldeNex.App.AppData;
using SeldeNex.App.Setting;
using SeldeNex.SocketConnections;
using Android.App;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Framework.Commons;

namespace LorviTix
{
    public class SettingFragment : Fragment
    {
        bool m_bIsInitialized = false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // A newly inflated view has no handlers yet, so the flag is cleared for OnStart to
            // wire them. Without this reset, a recreated view would have buttons that do nothing.
            m_bIsInitialized = false;

            return inflater.Inflate(Resource.Layout.PageSetting, container, false);
        }

        public override void OnStart()
        {
            base.OnStart();

            Start();

            // Stores the index of the last action bar tab as the current one, which matches only
            // if this fragment sits in that last tab.
            ConfigData.Instance.CurrentUITabIndex = Activity.ActionBar.TabCount - 1;

            // Prevents a second Click handler being added on each later OnStart, which would open
            // every activity more than once per tap.
            if (!m_bIsInitialized)
            {
                m_bIsInitialized = true;

                // Buttons are looked up through the hosting activity, so the inflated layout must
                // already be attached, as it is by OnStart.
                Button btnVersion = Activity.FindViewById<Button>(Resource.Id.btn_setting_information);
                btnVersion.Click += (sender, e) =>
                {
                    Intent intent = new Intent(Activity, typeof(SettingVersionActivity));
                    StartActivity(intent);
                };

                Button btnAccount = Activity.FindViewById<Button>(Resource.Id.btn_setting_account_setup);
                btnAccount.Click += (sender, e) =>
                {
                    Intent intent = new Intent(Activity, typeof(SettingAccountSetup));
                    StartActivity(intent);
                };

                Button btnInstaller = Activity.FindViewById<Button>(Resource.Id.btn_setting_installer_setup);
                btnInstaller.Click += (sender, e) =>
                {
                    Intent intent = new Intent(Activity, typeof(SettingInstallerSettingCountry));
                    StartActivity(intent);
                };
                // Installer setup needs OnlyForSolace access and either a Wi-Fi or a Bluetooth
                // connection.
                btnInstaller.Visibility = (ConfigData.Instance.DoesUserHasAccess(AccessToFunction.OnlyForSolace) && (ConfigData.Instance.DeviceConnectionType == SeldeNex.App.AppData.DeviceConnectionType.WIFI || 
                    ConfigData.Instance.DeviceConnectionType == SeldeNex.App.AppData.DeviceConnectionType.Bluetooth)) ? ViewStates.Visible : ViewStates.Gone;

                Button btnTargetAP = Activity.FindViewById<Button>(Resource.Id.btn_setting_target_ap_setup);
                btnTargetAP.Click += (sender, e) =>
                {
                    Intent intent = new Intent(Activity, typeof(SettingFindDeviceMain));
                    StartActivity(intent);
                };

                Button btnUser = Activity.FindViewById<Button>(Resource.Id.btn_setting_user_setup);
                btnUser.Click += (sender, e) =>
                {
                    Intent intent = new Intent(Activity, typeof(SettingUserSettingActivity));
                    StartActivity(intent);
                };
                // Because && binds tighter than ||, the button shows for any Wi-Fi connection, or
                // for Bluetooth only with admin access. For example, Wi-Fi without admin shows it,
                // and Bluetooth without admin hides it.
                btnUser.Visibility = (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.WIFI || 
                    ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.Bluetooth && ConfigData.Instance.DoesUserHasAccess(AccessToFunction.OnlyForAdmin)) ? 
                    ViewStates.Visible : ViewStates.Gone;

                Button btnNetwork = Activity.FindViewById<Button>(Resource.Id.btn_setting_network_setup);
                btnNetwork.Click += (sender, e) =>
                {
                    Intent intent = new Intent(Activity, typeof(SettingNetworkSettingActivity));
                    StartActivity(intent);
                };
                // Network setup, like advanced support below, is offered for Wi-Fi connections
                // only.
                btnNetwork.Visibility = (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.WIFI) ? ViewStates.Visible : ViewStates.Gone;

                Button btnAdvanced = Activity.FindViewById<Button>(Resource.Id.btn_setting_advanced_support);
                btnAdvanced.Click += (sender, e) =>
                {
                    Intent intent = new Intent(Activity, typeof(SettingAdvancedSupportActivity));
                    StartActivity(intent);
                };
                btnAdvanced.Visibility = (ConfigData.Instance.DeviceConnectionType == DeviceConnectionType.WIFI) ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Marks device config, device settings, the Wi-Fi list, the Wi-Fi connection check, the AP
        /// connection and the PIN state as needing sync, then resumes the hardware status handler's
        /// background update.
        /// </summary>
        private void Start()
        {
            ConfigData.Instance.NeedToSyncDeviceConfig = true;
            ConfigData.Instance.NeedToSyncDeviceSetting = true;
            ConfigData.Instance.NeedToSyncWiFiList = true;
            ConfigData.Instance.NeedToCheckDeviceWiFiConnect = true;
            ConfigData.Instance.NeedToConnectToAP = true;
            ConfigData.Instance.NeedToSyncPINState = true;

            HardwareStatusHandler.Instance.ContinueBackgroundUpdate();
        }
    }
}
