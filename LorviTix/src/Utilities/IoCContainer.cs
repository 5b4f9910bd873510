/*
 * Builds the app-wide Unity container held in the static Instance. Context and Activity resolve to
 * the current activity, and the onboarding, identity and IoT auth services are registered. A
 * telemetry logger is then created whose core properties processor adds the app version, the
 * network environment name and the registered identity provider. Startup.Configure calls this
 * before starting AppCenter.
 */
using System;
using Android.App;
using Android.Content;
using Mobile.Services.BleOnboarding;
using Mobile.Services.Identity;
using Mobile.Services.Telemetry;
using SeldeNex.App.Framework.Network;
using Unity;

namespace LorviTix.Utilities
{
    public class IoCContainer
    {
        public static readonly IUnityContainer Instance = new UnityContainer();

        public static void InitialiseContainer(Context context)
        {            
            // The factory runs at resolution time, so each resolve yields whichever activity
            // AndroidConstants holds as current then, not the context passed in.
            Instance.RegisterType<Context>(new Unity.Injection.InjectionFactory(_ =>
                AndroidConstants.CurrentActivity));

            Instance.RegisterType<Activity>(new Unity.Injection.InjectionFactory(_ =>
                AndroidConstants.CurrentActivity));
                        
            // Registered by type, so Unity builds a new WifiOnboardingService on each resolve; the
            // next two are shared instances, and IoTAuthService is created once, on first resolve.
            Instance.RegisterType<IWifiOnboardingService, WifiOnboardingService>();
            Instance.RegisterInstance<IOnboardingService>(new BleOnboardingService(new BleUtilities.BluetoothLeServiceAndroid(new BluetoothLeService())));
            Instance.RegisterInstance<IIdentityProvider>(new IdentityProvider());
            Instance.RegisterSingleton<IIoTAuthService, IoTAuthService>();

            var telemetryLogger = new TelemetryLogger();
            
            var packageInfo = context.ApplicationContext.PackageManager.GetPackageInfo(context.ApplicationContext.PackageName, 0);
            // Gives the version name followed by the version code in parentheses.
            string appVersion = String.Format("{0}({1})", packageInfo.VersionName, packageInfo.VersionCode);
            var environment = NetworkConnect.s_environment_name;

            // This resolve depends on the identity provider registered above, so it must stay
            // after that registration.
            var corePropertiesProcessor = new CoreTelemetryPropertiesProcessor(appVersion, environment, Instance.Resolve<IIdentityProvider>());
            telemetryLogger.Processors.Add(corePropertiesProcessor);

            Instance.RegisterInstance<ITelemetryLogger>(telemetryLogger);
        }
    }
}
