/*
 * Configures services at app start: fills the IoC container first, then starts AppCenter analytics
 * and crash reporting with the key held by NetworkConnect.
 */
using Android.Content;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using SeldeNex.App.Framework.Network;

namespace LorviTix.Utilities
{
    public class Startup
    {
        public static void Configure(Context context)
        {
            IoCContainer.InitialiseContainer(context);
            AppCenter.Start(NetworkConnect.s_ai_instrumentation_key, typeof(Analytics), typeof(Crashes));
        }
    }
}
