using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Mobile.Services.Identity;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Network;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Starts the cloud stand-in once on a free loopback port when the test assembly loads, before
    /// anything reads NetworkConnect.s_web_api_root.
    /// </summary>
    internal static class CloudStandIn
    {
        public static WebApplication App { get; private set; }

        [ModuleInitializer]
        internal static void Start()
        {
            App = Cloud.CloudServer.Start("http://127.0.0.1:0");
            Environment.SetEnvironmentVariable("LORVITIX_WEB_API_ROOT", App.Urls.First());
        }
    }

    /// <summary>
    /// Each cloud test runs with a private HOME (FileHandler writes there) and a fresh ConfigData,
    /// and leaves NetworkConnect released.
    /// </summary>
    public abstract class CloudTest : IDisposable
    {
        // The stand-in's seed accounts (stubs/Cloud/seed.json).
        protected const string Installer = "installer@lorvitix.test";
        protected const string InstallerPassword = "Installer#1";
        protected const string Owner = "owner@lorvitix.test";
        protected const string OwnerPassword = "Owner#1";
        protected const string Helper = "helper@lorvitix.test";
        protected const string HelperPassword = "Helper#1";

        private readonly string m_home = Environment.GetEnvironmentVariable("HOME");
        private readonly string m_temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        protected CloudTest()
        {
            Assert.StartsWith("http://127.0.0.1:", NetworkConnect.s_web_api_root);
            Directory.CreateDirectory(Path.Combine(m_temp, "Documents"));
            Environment.SetEnvironmentVariable("HOME", m_temp);
            SeldeNex.App.LowLevelExceptionHandler.SetupAction((e, function, class_name, name_space) => { });
            ConfigData.DeserializeFromJson("{}");
        }

        public void Dispose()
        {
            NetworkConnect.ReleaseWebAPICall();
            NetworkConnect.s_int_current_lockout_min_left = 0;
            ConfigData.DeserializeFromJson("{}");
            Environment.SetEnvironmentVariable("HOME", m_home);
            Directory.Delete(m_temp, true);
        }

        protected static Task<string> LogIn(string username, string password)
        {
            return new IoTAuthService(new IdentityProvider()).RefreshApiTokenAsync(username, password, CancellationToken.None);
        }

        /// <summary>
        /// Runs a call that fails, as the app does: the failure it reports through
        /// EventCannotAccessWebAPI is returned, after ReleaseWebAPICall has let the call end.
        /// </summary>
        protected static async Task<NetworkConnect.WebAPIContactResultType> FailingCall(Func<Task> call)
        {
            var reported = NetworkConnect.WebAPIContactResultType.OK;
            EventHandler<NetworkConnect.WebAPIContactEventArgs> on_failure = (sender, e) => reported = e.Result;
            NetworkConnect.EventCannotAccessWebAPI += on_failure;
            try
            {
                var task = call();
                await ReleaseUntilDone(task);
            }
            finally
            {
                NetworkConnect.EventCannotAccessWebAPI -= on_failure;
            }
            return reported;
        }

        /// <summary>
        /// A failed call waits until the block is released; this releases it until the call ends.
        /// </summary>
        protected static async Task ReleaseUntilDone(Task call)
        {
            for (int i = 0; i < 50 && !call.IsCompleted; i++)
            {
                NetworkConnect.ReleaseWebAPICall();
                await Task.WhenAny(call, Task.Delay(100));
            }
            await call;
        }
    }
}
