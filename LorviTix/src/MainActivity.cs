/*
 * Builds the main screen's four action bar tabs and selects the saved one. Each tab swaps its own
 * fragment into the fragment container when it is selected. The first MainActivity created in the
 * process also registers HardwareStatusHandler's callbacks and starts its polling, guarded by a
 * static flag. Each callback posts its dialog or toast to the main looper and shows it on the
 * activity that AndroidConstants.CurrentActivity returns when the post runs.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;

namespace LorviTix
{
    /// <summary>
    /// The main screen: action bar tabs for status, device, an empty tab and settings (last). It
    /// starts the background status polling the first time it opens.
    /// </summary>
    [Activity(Label = "@string/app_name", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Static, so it lasts across every MainActivity instance in the process; only a process
        /// restart clears it.
        /// </summary>
        private static bool s_is_status_handling_started = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AndroidConstants.PushActivity(this);
            SetContentView(Resource.Layout.main);

            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            AddTab(GetString(Resource.String.main_tab_status), new MainFragment());
            AddTab(GetString(Resource.String.main_tab_device), new DeviceFragment());
            AddTab(string.Empty, new EmptyFragment());
            AddTab(GetString(Resource.String.main_tab_setting), new SettingFragment());

            // Screens set CurrentUITabIndex before they come back here; an index past the tabs
            // opens the status tab.
            int index = ConfigData.Instance.CurrentUITabIndex;
            // With four tabs, a saved index of 2 opens the empty tab, while 4 or -1 both fall back
            // to tab 0.
            ActionBar.SelectTab(ActionBar.GetTabAt(index >= 0 && index < ActionBar.TabCount ? index : 0));

            StartStatusHandling();
        }

        private void AddTab(string text, Fragment fragment)
        {
            ActionBar.Tab tab = ActionBar.NewTab();
            tab.SetText(text);
            // The lambda captures the fragment created in OnCreate, so selecting the tab again
            // puts that same instance back.
            tab.TabSelected += (sender, e) => e.FragmentTransaction.Replace(Resource.Id.fragment_container, fragment);
            ActionBar.AddTab(tab);
        }

        /// <summary>
        /// The polling runs for the whole app, so it is started once; its callbacks report on
        /// whichever screen is open.
        /// </summary>
        private static void StartStatusHandling()
        {
            if (s_is_status_handling_started)
            {
                return;
            }
            s_is_status_handling_started = true;

            // Every callback is registered before StartHandling at the end, so they are all in
            // place when polling begins.
            HardwareStatusHandler.Instance.SetupCallBack_AskToLoginForCloudDevice(() => ShowAndGo(Resource.String.message_login_not_completed, typeof(SettingAccountSetup)));
            HardwareStatusHandler.Instance.SetupCallBack_NeedToConnectDevice(() => ShowAndGo(Resource.String.main_need_connect_device, typeof(SettingFindDeviceMain)));
            // A null next activity means OK only closes the dialog.
            HardwareStatusHandler.Instance.SetupCallBack_FoundInvalidFirmware(() => ShowAndGo(Resource.String.main_invalid_firmware, null));
            // The exception is not used; only a fixed toast is shown.
            HardwareStatusHandler.Instance.SetupCallBack_SyncFail(ex => new Handler(Looper.MainLooper).Post(() =>
                Toast.MakeText(AndroidConstants.CurrentActivity, Resource.String.messagedialog_inst_sync_fail_no_internet, ToastLength.Long).Show()));
            HardwareStatusHandler.Instance.StartHandling();
        }

        private static void ShowAndGo(int message, System.Type next_activity)
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                // The activity is looked up when the post runs, and the OK action later starts the
                // next screen from that same activity.
                Activity current = AndroidConstants.CurrentActivity;
                MessageDialogHandler.ShowMessageWithOneButton(current.GetString(Resource.String.message_title), current.GetString(message),
                    current.GetString(Resource.String.button_ok), () =>
                    {
                        if (next_activity != null)
                        {
                            current.StartActivity(new Intent(current, next_activity));
                        }
                    });
            });
        }
    }
}
