// Stands in for the device (inverter with its controller): its LAN socket server and its answer to the multicast PING.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SeldeNex.App.AppData;
using SeldeNex.SocketConnections;

namespace Device
{
    /// <summary>
    /// The device on the LAN. TCP on all addresses at the settings' port: one framed request, one
    /// framed reply a connection ([uint32 length][Base64 of the encrypted JSON], through 001's
    /// SocketConnectionMessage); a connection closed without a request (a probe) is let go. UDP
    /// 224.5.6.7:28081: a PING is answered with a PONG to the sender's port 28082. SSH for the
    /// controller's account at ConfigData's SSH port (DeviceSshServer).
    /// </summary>
    public class DeviceStandIn : IDisposable
    {
        public const int s_int_discovery_port = 28081;
        public const int s_int_discovery_reply_port = 28082;
        private const int const_int_max_body = 65536;
        private static readonly IPAddress s_discovery_group = IPAddress.Parse("224.5.6.7");

        // How long a restart keeps the controller off the LAN.
        private const int const_int_restart_ms = 3000;

        private CancellationTokenSource m_stop;
        private TcpListener m_listener;
        private UdpClient m_discovery;
        private DeviceSshServer m_ssh;
        private bool m_disposed;
        private int m_pings_received;

        public DeviceStandIn(DeviceSettings settings)
        {
            Settings = settings;
            State = new DeviceState(settings);
        }

        public DeviceSettings Settings { get; }
        public DeviceState State { get; }

        /// <summary>How many multicast PINGs have come in.</summary>
        public int PingsReceived => Volatile.Read(ref m_pings_received);

        /// <summary>Something went wrong on the wire (printed by the program, kept for tests).</summary>
        public event Action<string> Log;

        public void Start()
        {
            m_stop = new CancellationTokenSource();
            m_listener = new TcpListener(IPAddress.Any, Settings.Port);
            m_listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_listener.Start();
            Task.Run(AcceptLoop);

            m_discovery = new UdpClient(AddressFamily.InterNetwork);
            m_discovery.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_discovery.Client.Bind(new IPEndPoint(IPAddress.Any, s_int_discovery_port));
            m_discovery.JoinMulticastGroup(s_discovery_group);
            Task.Run(DiscoveryLoop);

            m_ssh = new DeviceSshServer(this, ConfigData.s_string_ROSS_ssh_account, ConfigData.s_string_ROSS_ssh_pwd);
            m_ssh.Start(ConfigData.s_int_ROSS_ssh_port);
        }

        public void Dispose()
        {
            m_disposed = true;
            Stop();
        }

        private void Stop()
        {
            m_stop.Cancel();
            m_listener?.Stop();
            m_discovery?.Dispose();
            m_ssh?.Dispose();
        }

        /// <summary>
        /// shutdown /r /t N: after N seconds the services stop, and they start again when the
        /// restart is over. The state stays.
        /// </summary>
        public void Restart(int delay_seconds)
        {
            Task.Run(async () =>
            {
                await Task.Delay(delay_seconds * 1000);
                if (m_disposed)
                    return;
                Stop();
                Log?.Invoke("restarting");
                await Task.Delay(const_int_restart_ms);
                if (!m_disposed)
                    Start();
            });
        }

        internal void Report(string line)
        {
            Log?.Invoke(line);
        }

        private async Task AcceptLoop()
        {
            while (!m_stop.IsCancellationRequested)
            {
                Socket client;
                try
                {
                    client = await m_listener.AcceptSocketAsync(m_stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(Socket client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    client.SendTimeout = 10000;
                    byte[] header = ReadExactly(client, 4);
                    if (header == null)
                        return; // a connect/close probe
                    uint size = BitConverter.ToUInt32(header, 0);
                    if (size == 0 || size > const_int_max_body)
                        return;
                    byte[] body = ReadExactly(client, (int)size);
                    if (body == null)
                        return;

                    var request = SocketConnectionMessage.Deserialize(body) ?? new SocketConnectionMessage();
                    var reply = State.Answer(request);
                    byte[] data = SocketConnectionMessage.Serialize(reply);
                    if (data == null || data.Length > const_int_max_body)
                    {
                        Log?.Invoke($"reply to {request.CMD} does not fit a frame");
                        data = SocketConnectionMessage.Serialize(new SocketConnectionMessage() { CMD = SocketConnectionCMD.FAIL });
                    }
                    client.Send(Frame(data));
                    client.Shutdown(SocketShutdown.Send);
                }
                catch (Exception e)
                {
                    Log?.Invoke($"connection: {e.Message}");
                }
            }
        }

        private async Task DiscoveryLoop()
        {
            while (!m_stop.IsCancellationRequested)
            {
                try
                {
                    var datagram = await m_discovery.ReceiveAsync(m_stop.Token);
                    byte[] buffer = datagram.Buffer;
                    if (buffer.Length < 4)
                        continue;
                    uint size = BitConverter.ToUInt32(buffer, 0);
                    if (size > buffer.Length - 4)
                        continue;
                    byte[] body = new byte[size];
                    Array.Copy(buffer, 4, body, 0, size);
                    var message = SocketConnectionMessage.Deserialize(body);
                    if (message?.CMD != SocketConnectionCMD.PING)
                        continue;

                    Interlocked.Increment(ref m_pings_received);
                    byte[] pong = Frame(SocketConnectionMessage.Serialize(new SocketConnectionMessage() { CMD = SocketConnectionCMD.PONG }));
                    await m_discovery.SendAsync(pong, pong.Length, new IPEndPoint(datagram.RemoteEndPoint.Address, s_int_discovery_reply_port));
                }
                catch (Exception e)
                {
                    if (m_stop.IsCancellationRequested)
                        return;
                    Log?.Invoke($"discovery: {e.Message}");
                }
            }
        }

        private static byte[] Frame(byte[] data)
        {
            byte[] package = new byte[data.Length + 4];
            BitConverter.GetBytes((uint)data.Length).CopyTo(package, 0);
            data.CopyTo(package, 4);
            return package;
        }

        /// <summary>Reads count bytes, or returns null when the other side closes first.</summary>
        private static byte[] ReadExactly(Socket socket, int count)
        {
            byte[] data = new byte[count];
            int read = 0;
            while (read < count)
            {
                int size = socket.Receive(data, read, count - read, SocketFlags.None);
                if (size == 0)
                    return null;
                read += size;
            }
            return data;
        }
    }
}
