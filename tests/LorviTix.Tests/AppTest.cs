using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using AndroidHost;
using Device;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// Runs the app from its start (SplashActivity, through the start program's host) with the
    /// device stand-in on the sandbox's LAN. The app keeps its files in a private HOME; a test may
    /// give it a saved config, as a phone that used the app before has.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected const string DeviceIP = "10.77.0.1";
        // How long a test waits for the app's state: generous, as CI may be a busy machine with two cores.
        private const int const_int_wait_ms = 60000;

        private readonly string m_home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        protected DeviceStandIn Device { get; }
        protected Host App { get; private set; }
        protected string HomeDocuments => Path.Combine(m_home, "Documents");

        protected AppTest(DeviceSettings device = null)
        {
            Host.PrepareHome(m_home);
            SeldeNex.App.LowLevelExceptionHandler.SetupAction((e, function, class_name, name_space) => { });
            Device = new DeviceStandIn(device ?? new DeviceSettings());
            Device.Start();
        }

        /// <summary>
        /// The config of a phone that last used the device stand-in over the LAN.
        /// </summary>
        protected void SaveConfigWithDevice(Action<ConfigData> change = null)
        {
            ConfigData.DeserializeFromJson("{}");
            ConfigData.Instance.ServerIP = DeviceIP;
            ConfigData.Instance.ServerPort = Device.Settings.Port;
            ConfigData.Instance.WebAPISyncSN = Device.Settings.SerialNumber;
            ConfigData.Instance.DeviceConnectionType = DeviceConnectionType.WIFI;
            change?.Invoke(ConfigData.Instance);
            File.WriteAllText(Path.Combine(HomeDocuments, "config.rbt"), ConfigData.Instance.SerializeToJson());
        }

        protected string Start()
        {
            EndApp();
            // As a new app process: no status read yet, the cloud polled, no PIN typed yet. The new
            // splash takes the web API and firmware update events over from the one before.
            var status_buffer = (DoubleBufferHandler<SeldeNex.SystemStatus>)typeof(HardwareStatusHandler).GetField("m_dbhHSBufferHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(HardwareStatusHandler.Instance);
            status_buffer.Initialize(null, new SeldeNex.SystemStatus());
            HardwareStatusHandler.Instance.StartCloudUpdate();
            PINHandler.CurrentPIN = string.Empty;
            PINHandler.ResetIncorrectPINCount();
            App = Host.Start(typeof(SplashActivity));
            return App.Screen();
        }

        /// <summary>
        /// Ends what the app started that a new process would not find: a PIN check held for its
        /// prompt (cancelled, as the prompt's own way out does) and the status loop (paused, and
        /// waited for until it has left), so the next start polls as a new process does.
        /// </summary>
        private static void EndApp()
        {
            FieldInfo pin_locked = StaticField(typeof(PINHandler), "s_process_locked");
            FieldInfo loop_started = StaticField(typeof(MainActivity), "s_is_status_handling_started");
            FieldInfo loop_ended = typeof(HardwareStatusHandler).GetField("_bGUpdateLoopEnded", BindingFlags.NonPublic | BindingFlags.Instance);
            var clock = Stopwatch.StartNew();
            // Looked at again until both have ended, as a screen still closing may ask the loop to
            // go on, or the device for the PIN again.
            while ((bool)pin_locked.GetValue(null) || ((bool)loop_started.GetValue(null) && !(bool)loop_ended.GetValue(HardwareStatusHandler.Instance)))
            {
                Assert.True(clock.ElapsedMilliseconds < const_int_wait_ms, "The app's PIN check or status loop did not end");
                HardwareStatusHandler.Instance.PauseBackgroundUpdate();
                if ((bool)pin_locked.GetValue(null))
                {
                    PINHandler.CancelCurrentPINSession();
                }
                Thread.Sleep(100);
            }
            loop_started.SetValue(null, false);
            loop_ended.SetValue(HardwareStatusHandler.Instance, false);
        }

        private static FieldInfo StaticField(Type type, string name)
        {
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
        }

        /// <summary>
        /// Runs a command; one the screen can't carry out fails with the screen.
        /// </summary>
        protected string Run(string command)
        {
            try
            {
                return App.Run(command);
            }
            catch (HostCommandException e)
            {
                throw new HostCommandException(e.Message + ":\n" + App.Screen());
            }
        }

        /// <summary>
        /// Lets the app run until the screen holds the text; fails with the last screen.
        /// </summary>
        protected string WaitFor(string text)
        {
            return WaitUntil(screen => screen.Contains(text), $"\"{text}\" did not show");
        }

        /// <summary>
        /// Lets the app run until the screen holds the text with no dialog over it.
        /// </summary>
        protected string WaitForReachable(string text)
        {
            return WaitUntil(screen => screen.Contains(text) && !screen.Contains("\ndialog"), $"\"{text}\" did not show without a dialog over it");
        }

        protected string WaitWithout(string text)
        {
            return WaitUntil(screen => !screen.Contains(text), $"\"{text}\" did not go");
        }

        /// <summary>
        /// Lets the app run until the screen (or the app's state) is as the test needs it.
        /// </summary>
        protected string WaitUntil(Func<string, bool> done, string failure)
        {
            var clock = Stopwatch.StartNew();
            string screen = App.Screen();
            while (!done(screen))
            {
                Assert.True(clock.ElapsedMilliseconds < const_int_wait_ms, $"{failure}:\n{screen}");
                screen = App.Run("wait 200");
            }
            return screen;
        }

        /// <summary>
        /// Reads the status the app holds now.
        /// </summary>
        protected static T ReadyStatus<T>(Func<SeldeNex.SystemStatus, T> read)
        {
            T value = default(T);
            HardwareStatusHandler.Instance.WorkWithReadyStatus(status => value = read(status));
            return value;
        }

        public virtual void Dispose()
        {
            try
            {
                EndApp();
            }
            finally
            {
                Device.Dispose();
            }
            try
            {
                Directory.Delete(m_home, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
