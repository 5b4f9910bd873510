using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Device;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;
using SeldeNex.SocketConnections;
using Xunit;

namespace LorviTix.Tests
{
    /// <summary>
    /// The device jobs of 001 over the LAN, against the device stand-in at 10.77.0.1 (run inside
    /// stubs/lan-sandbox.sh).
    /// </summary>
    public class DeviceJobTests : IDisposable
    {
        private const string s_ip = "10.77.0.1";
        /// <summary>
        /// Devices and the extra listener started by a test; each is disposed at the end of that
        /// test.
        /// </summary>
        private readonly List<IDisposable> m_to_stop = new List<IDisposable>();

        public DeviceJobTests()
        {
            // Exceptions passed to the low-level handler are dropped, so a failing socket call
            // does not reach app-only handling code.
            SeldeNex.App.LowLevelExceptionHandler.SetupAction((e, function, class_name, name_space) => { });
            ConfigData.DeserializeFromJson("{}");
            PINHandler.CurrentPIN = string.Empty;
            // The PIN and the wrong-PIN count are static, so a count left over from an earlier
            // test would change when LockScreenIncorrectPIN turns true.
            PINHandler.ResetIncorrectPINCount();
        }

        public void Dispose()
        {
            // Stopping the listeners first frees port 18081, which every test that calls
            // StartDevice reuses.
            m_to_stop.ForEach(item => item.Dispose());
            // Callbacks are cleared so a lambda from this test, holding its locals, is not called
            // by a later one.
            PINHandler.SetCallback_NoPIN(null);
            PINHandler.SetCallback_IncorrectPIN(null);
            PINHandler.SetCallback_PINError(null);
            PINHandler.CurrentPIN = string.Empty;
            PINHandler.ResetIncorrectPINCount();
            ConfigData.DeserializeFromJson("{}");
        }

        private DeviceStandIn StartDevice(int port = 18081, string pin = "")
        {
            var device = new DeviceStandIn(new DeviceSettings() { Port = port, Pin = pin });
            device.Start();
            m_to_stop.Add(device);
            return device;
        }

        private static SocketConnectionMessage Send(SocketConnectionCMD cmd)
        {
            // The synchronous form blocks until the reply arrives and always targets port 18081.
            return SocketConnectionHandler.ConnectToSocket(s_ip, 18081, new SocketConnectionMessage() { CMD = cmd });
        }

        [Fact]
        public async Task ConnectToSocketGetsTheReplyInBothForms()
        {
            StartDevice();

            var serial = Send(SocketConnectionCMD.RequestSerialNumber);
            // The reply carries the command it answers.
            Assert.Equal(SocketConnectionCMD.RequestSerialNumber, serial.CMD);
            Assert.Equal("RB000123", serial.SystemStatus.Inverter.InverterSN);

            // The callback form renames an IoT appliance, as SettingIoTNameSetupActivity does.
            var renamed = new TaskCompletionSource<SocketConnectionMessage>();
            // The callback form completes the source through either its success or its error
            // callback; 5000 is the timeout passed to the call.
            SocketConnectionHandler.ConnectToSocket(s_ip, 18081, new SocketConnectionMessage()
            {
                CMD = SocketConnectionCMD.REQUEST_UPDATE_IOT_DEVICE_NAME,
                SystemStatus = new SystemStatus() { IoTDevices = new List<IoTDevice>() { new IoTDevice() { ID = "iot-plug-01", Name = "Dishwasher" } } }
            }, reply => renamed.TrySetResult(reply), e => renamed.TrySetException(e), 5000);
            // WaitAsync bounds the wait to 10 seconds, so a callback that never fires fails the
            // test instead of hanging it.
            Assert.NotEqual(SocketConnectionCMD.INVALID, (await renamed.Task.WaitAsync(TimeSpan.FromSeconds(10))).CMD);

            // A separate read checks that the rename was stored on the device, not only
            // acknowledged.
            var names = Send(SocketConnectionCMD.REQUEST_IOT_DEVICE_NAME);
            Assert.Contains(names.SystemStatus.IoTDevices, d => d.ID == "iot-plug-01" && d.Name == "Dishwasher");
        }

        [Fact]
        public void StatusPollingDeliversTheDeviceStatusEveryTick()
        {
            StartDevice();
            // The poller takes its target address and port from ConfigData.
            ConfigData.Instance.ServerIP = s_ip;
            ConfigData.Instance.ServerPort = 18081;
            // Statuses arrive on the poller's thread; the blocking collection hands them to the
            // test with a timeout.
            var statuses = new BlockingCollection<SystemStatus>();
            bool direct = false, sync_time = false;
            var handler = HardwareStatusHandler.Instance;
            handler.SetupCallBack_SyncSuccess(status => statuses.Add(status));
            handler.SetupCallBack_ConnectedToDirectConnect(() => direct = true);
            handler.SetupCallBack_SyncTime(() => sync_time = true);

            SystemStatus first, second;
            // Started off the test's context, which would wait for the async void loop to end.
            Task.Run(() => handler.StartHandling());
            try
            {
                // Each TryTake waits up to 10 seconds; two statuses mean two ticks of the poller.
                Assert.True(statuses.TryTake(out first, 10000));
                Assert.True(statuses.TryTake(out second, 10000));
            }
            finally
            {
                // HardwareStatusHandler.Instance outlives the test, so polling is paused and the
                // callbacks swapped for no-ops before the locals they capture go away.
                handler.PauseBackgroundUpdate();
                handler.SetupCallBack_SyncSuccess(status => { });
                handler.SetupCallBack_ConnectedToDirectConnect(() => { });
                handler.SetupCallBack_SyncTime(() => { });
            }

            Assert.Equal("RB000123", first.Inverter.InverterSN);
            Assert.Equal(4, first.Relays.Count);
            // The second status comes from a later tick, so its date is later.
            Assert.True(second.Date > first.Date);
            Assert.True(direct);
            // The stand-in's clock has not been synced yet, so the poller asks for a time sync.
            Assert.True(sync_time);
        }

        [Fact]
        public async Task LanScanFindsTheDeviceAndCancelBroadcastStopsThePings()
        {
            var device = StartDevice();
            var found = new BlockingCollection<string>();
            var cts = new CancellationTokenSource();

            // The returned task ends when the token is cancelled; found ids arrive on the sweep's
            // threads.
            var scan = DevicePairingHandler.ScanDevicesInLAN(id => found.Add(id), e => { }, cts.Token);
            try
            {
                Assert.True(found.TryTake(out string id, 15000));
                // A found device is reported as serial@address:port.
                Assert.Equal("RB000123@10.77.0.1:18081", id);
                // Pings are checked for up to 5 seconds.
                for (int i = 0; i < 50 && device.PingsReceived == 0; i++)
                    await Task.Delay(100);
                Assert.True(device.PingsReceived > 0);
            }
            finally
            {
                // Both steps are needed: cancelling the token ends the sweep, and CancelBroadcast
                // stops the pings.
                cts.Cancel();
                DevicePairingHandler.CancelBroadcast();
            }
            await scan.WaitAsync(TimeSpan.FromSeconds(10));

            // A PING already on its way may still arrive; after that, none.
            await Task.Delay(1500);
            // After a 1.5-second grace period, the count must stay the same over the next 2.5
            // seconds.
            int pings = device.PingsReceived;
            await Task.Delay(2500);
            Assert.Equal(pings, device.PingsReceived);
        }

        [Fact]
        public async Task ValidatePortSkipsAPortThatIsNotTheDevice()
        {
            // Port 18081 takes connections but is not the device; the device is on 18082.
            var other = new TcpListener(IPAddress.Any, 18081);
            other.Start();
            // Disposer wraps Stop so Dispose stops the listener with the devices.
            m_to_stop.Add(new Disposer(other.Stop));
            // Each connection is accepted and closed at once; once the listener stops,
            // AcceptSocket throws and the catch ends the loop.
            _ = Task.Run(() =>
            {
                try
                {
                    while (true)
                        other.AcceptSocket().Dispose();
                }
                catch (Exception) { }
            });
            StartDevice(port: 18082);

            // 18081 takes the connection but gives no device answer, so the port reported is
            // 18082, where the device runs.
            Assert.Equal(18082, await DevicePairingHandler.ValidatePort(s_ip));
        }

        [Fact]
        public async Task FindDeviceFromHistoryListReportsTheDevicesThatAnswerWithTheirSerial()
        {
            StartDevice();
            // The history holds a match (RB000123 on 18081), a wrong serial on the same address
            // and port (RB000777), and a port with nothing listening (RB000456 on 18084); only the
            // match is reported.
            ConfigData.AddFoundDevice("RB000123", s_ip, "18081");
            ConfigData.AddFoundDevice("RB000777", s_ip, "18081");
            ConfigData.AddFoundDevice("RB000456", s_ip, "18084");

            var result = new TaskCompletionSource<string[]>();
            DevicePairingHandler.FindDeviceFromHistoryList(list => result.TrySetResult(list));

            Assert.Equal(new[] { "RB000123@10.77.0.1:18081" }, await result.Task.WaitAsync(TimeSpan.FromSeconds(15)));
        }

        [Fact]
        public void NoPINLetsTheUserPutItOffAndTheCommandIsResent()
        {
            StartDevice();
            // As after pairing a new device: the app has not put off setting a PIN.
            ConfigData.Instance.SetupPINLater = false;
            // Counts how many times the app is asked for a PIN.
            int asked = 0;
            // As SplashActivity's "later" button.
            PINHandler.SetCallback_NoPIN(() =>
            {
                asked++;
                PINHandler.CurrentPIN = string.Empty;
                // Setting SetupPINLater before the release means the resent command does not ask
                // again.
                ConfigData.Instance.SetupPINLater = true;
                PINHandler.ReleasePINCheckLock();
            });

            var reply = Send(SocketConnectionCMD.RequestStatus);

            // Asked exactly once, and the resent command still gets the status reply.
            Assert.Equal(1, asked);
            Assert.Equal(SocketConnectionCMD.RequestStatus, reply.CMD);
            Assert.Equal("RB000123", reply.SystemStatus.Inverter.InverterSN);
        }

        [Fact]
        public async Task WrongPINCallsIncorrectPINAndTheRightOneIsResent()
        {
            StartDevice(pin: "1234");
            // A wrong PIN for the device's 1234.
            PINHandler.CurrentPIN = "0000";
            var tries = new List<int>();
            // As the PIN screen: the user types the right PIN.
            PINHandler.SetCallback_IncorrectPIN(count =>
            {
                tries.Add(count);
                // One wrong try is not yet enough to lock the screen.
                Assert.False(PINHandler.LockScreenIncorrectPIN);
                PINHandler.CurrentPIN = "1234";
                PINHandler.ReleasePINCheckLock();
            });

            var replied = new TaskCompletionSource<SocketConnectionMessage>();
            SocketConnectionHandler.ConnectToSocket(s_ip, 18081, new SocketConnectionMessage() { CMD = SocketConnectionCMD.PIN_VERIFICATION_REQUEST_SOCKET },
                reply => replied.TrySetResult(reply), e => replied.TrySetException(e), 5000);
            var reply = await replied.Task.WaitAsync(TimeSpan.FromSeconds(10));

            // The callback ran once, with a wrong-PIN count of 0.
            Assert.Equal(new[] { 0 }, tries);
            Assert.Equal(SocketConnectionCMD.PIN_VERIFICATION_RESPOND_SOCKET, reply.CMD);
            // The device was started with a PIN, so the reply reports PIN as enabled.
            Assert.True(reply.PINInfo.IsPINEnable);
        }

        [Fact]
        public void RightPINGetsTheReplyAtOnce()
        {
            StartDevice(pin: "1234");
            PINHandler.CurrentPIN = "1234";
            int callbacks = 0;
            // Both callbacks bump one counter, so 0 below shows that neither fired with the right
            // PIN.
            PINHandler.SetCallback_NoPIN(() => callbacks++);
            PINHandler.SetCallback_IncorrectPIN(count => callbacks++);

            var reply = Send(SocketConnectionCMD.GetDeviceConfiguration_Req);

            Assert.Equal(0, callbacks);
            Assert.Equal(SocketConnectionCMD.GetDeviceConfiguration_Req, reply.CMD);
            Assert.Equal("RB000123", reply.DeviceConfiguration.DeviceSerialNumber);
        }

        [Fact]
        public void TooManyWrongPINsLockTheScreenAndEndTheCall()
        {
            StartDevice(pin: "1234");
            PINHandler.CurrentPIN = "0000";
            int tries = 0;
            bool locked = false;
            // As SplashActivity: lock when LockScreenIncorrectPIN says so, else the user tries again.
            PINHandler.SetCallback_IncorrectPIN(count =>
            {
                tries++;
                // The callback locks the screen when LockScreenIncorrectPIN becomes true and
                // otherwise releases the lock to let the same wrong PIN be sent again.
                if (PINHandler.LockScreenIncorrectPIN)
                {
                    locked = true;
                    // Cancelling ends the held command instead of resending it.
                    PINHandler.CancelCurrentPINSession();
                }
                else
                {
                    PINHandler.ReleasePINCheckLock();
                }
            });

            var reply = Send(SocketConnectionCMD.RequestStatus);

            Assert.True(locked);
            // One callback for each allowed wrong try, plus the one at which
            // LockScreenIncorrectPIN turns true.
            Assert.Equal(PINHandler.s_max_incorrect_pin_try_allow + 1, tries);
            // A cancelled session comes back as a NotValid reply rather than as an exception.
            Assert.Equal(SocketConnectionCMD.NotValid, reply.CMD);
        }

        /// <summary>
        /// Lets an Action, such as the listener's Stop, be kept in m_to_stop.
        /// </summary>
        private class Disposer : IDisposable
        {
            private readonly Action m_action;
            public Disposer(Action action) { m_action = action; }
            public void Dispose() { m_action(); }
        }
    }
}
