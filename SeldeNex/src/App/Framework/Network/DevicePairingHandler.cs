/*
 * Finds devices on the local network and reports each one as a "serial@ip:port" string. It does
 * this three ways: a TCP sweep of every address in the local subnet on a fixed list of ports, a
 * UDP multicast PING loop whose PONG replies are checked port by port, and a recheck of devices
 * kept in the connection history. Each address is confirmed by sending a RequestSerialNumber
 * message through SocketConnectionHandler and reading the inverter serial from the reply. The
 * sweeps start one background task per address and port and count the open ones in a shared,
 * locked counter, which they poll until it reaches zero. The multicast sender and receiver keep
 * running after a scan returns, until CancelBroadcast cancels their shared token and closes the
 * receive socket.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SeldeNex.App.AppData;
using ObviVex.App.Exceptions;
using SeldeNex.SocketConnections;

namespace SeldeNex.App.Framework.Network
{
  public static class DevicePairingHandler
  {
    /// <summary>
    /// Ports are tried in this order, so ValidatePort returns the earliest one that answers with a
    /// serial.
    /// </summary>
    private static readonly int[] s_int_array_listening_ports = { 18081, 18082, 18083, 18084 };
    /// <summary>
    /// Number of probe tasks started but not yet finished. ScanDevicesInLAN_Legacy,
    /// ScanDeviceWithIPSetup and FindDeviceFromHistoryList share it, and each sets it to zero when
    /// it starts.
    /// </summary>
    private static          int   _pingCount;
    /// <summary>
    /// Guards only _pingCount; LocalIPList has its own lock.
    /// </summary>
    private static          object _lock = new object();

    /// <summary>
    /// Null means the multicast pair is not running. ScanDevicesInLANBroadcast starts the pair only
    /// while it is null, and CancelBroadcast sets it back to null so the next scan starts a new
    /// pair.
    /// </summary>
    private static CancellationTokenSource s_canceltoken_taskcontrol;

    /// <summary>
    /// Holds the IDs already reported, shared by the subnet sweeps and the multicast receiver, so
    /// each ID raises found_event once per ScanDevicesInLAN call, which clears it first.
    /// </summary>
    private static LocalIPList s_list_ip_list = new LocalIPList();

    /// <summary>
    /// Kept in a static field so CancelBroadcast can close it; a pending ReceiveFrom then throws,
    /// and the receive loop finds the token cancelled and exits.
    /// </summary>
    private static          Socket s_socket_udp_receiver;

    /// <summary>
    /// A list used as a set, with its own lock around each operation.
    /// </summary>
    class LocalIPList {
      List<string> m_listIPPairs;
      private object _lock;
      public LocalIPList() {
        _lock = new object();
        m_listIPPairs = new List<string>();
      }

      /// <summary>
      /// Returns true only for the first add of an ID, which is how callers report each device
      /// once.
      /// </summary>
      public bool AddIfNotExist(string ip) {
        lock (_lock) {
          if (!m_listIPPairs.Contains(ip)) {
            m_listIPPairs.Add(ip);
            return true;
          } else {
            return false;
          }
        }
      }

      public void Clear() {
        lock (_lock) {
          m_listIPPairs.Clear();
        }
      }
    }
    
    private static void IncreasePingCount() {
      lock (_lock) {
        _pingCount++;
      }
    }

    private static void DecreasePingCount() {
      lock (_lock) {
        _pingCount--;
      }
    }

    private static int PingCount {
      get { lock (_lock) { return _pingCount; }}
      set { lock (_lock) { _pingCount = value;}}
    }

    /// <summary>
    /// Probes each listed port with a one-second TCP ping and no retry, then asks for the serial.
    /// It returns the first port whose reply carries a serial. Any failure, including no port
    /// qualifying, reaches the caller as a new Exception with no message.
    /// </summary>
    public static async Task<int> ValidatePort(string ip)
    {
      try {
        for (int index = 0; index < s_int_array_listening_ports.Length; index++) {
          int port = s_int_array_listening_ports[index];
          if (NetworkConnect.Ping(ip, port, timeout: 1000, retry: 0)) {
            SeldeNex.SocketConnections.SocketConnectionMessage msg =
            SocketConnectionHandler.ConnectToSocket(ip, port, new SocketConnectionMessage() {
            CMD = SocketConnectionCMD.RequestSerialNumber });
            // A port that answers without a serial number (no message, no status) is skipped,
            // and the next port is tried.
            if (msg != null && msg.CMD != SocketConnectionCMD.InvalidMessage &&
            msg.SystemStatus?.Inverter?.InverterSN != null) {
              return s_int_array_listening_ports[index];
            }
          }
        }
        // No port gave a serial.
        throw new Exception();
      } catch (Exception) {
        throw new Exception();
      }
    }

    /// <summary>
    /// Collects all devices found by the sweep and calls found once, after every probe has
    /// finished. If the sweep fails, it logs the error and calls found with an empty list instead.
    /// </summary>
    public static async void ScanDevicesInLAN_Legacy(Action<List<string>> found, Action<Exception> error) {
      await Task.Run(async () => {
        try {
          List<string> list_of_ip = new List<string>();
          IPAddress local_ip, mask;
          NetworkConnect.GetLocalIPAndSubnetMask(out local_ip, out mask);
          if (local_ip == null || mask == null) {
            throw new Exception("Null IP Address!");
          }

          PingCount = 0;

          string[] mask_segment = mask.ToString().Split('.');
          int mask_acc = 0;

          for (int i = 0; i < mask_segment.Length; i++) {
            if (mask_segment[i] != "255") {
              mask_acc++;
            }
          }

          // Keeps the first 4 - mask_acc octets of the local address, each followed by a dot;
          // a.b.c.d with mask_acc 1 gives "a.b.c.".
          string[] ip_seg = local_ip.ToString().Split('.');
          StringBuilder sb = new StringBuilder();
          for (int i = 0; i < ip_seg.Length - mask_acc; i++) {
            sb.Append(ip_seg[i]);
            sb.Append(".");
          }

          // Number of host combinations to probe: 255 for mask_acc 1, 65025 for mask_acc 2.
          long times = (long) Math.Pow(0xFF, mask_acc);

          List<int> list_of_dot_seg = new List<int>();

          // Splits i into mask_acc base-255 digits, least significant first, then reverses them.
          // With mask_acc 2, i = 300 gives 45 then 1, so the address ends in "1.45".
          for (int i = 0; i < times; i++) {
            int seg = i;
            for (int j = 0; j < mask_acc; j++) {
              list_of_dot_seg.Add(seg % 0xFF);
              seg /= 0xFF;
            }
            list_of_dot_seg.Reverse();
            string ip_to_ping = sb.ToString();
            // Joins the digits with dots, with no dot after the last one.
            for (int j = 0; j < list_of_dot_seg.Count; j++) {
              ip_to_ping += (j != list_of_dot_seg.Count - 1)
              ? list_of_dot_seg[j] + "."
              : list_of_dot_seg[j].ToString();
            }

            ip_to_ping.Remove(ip_to_ping.Length - 1);
            // The digit list is reused, so it must be empty before the next address.
            list_of_dot_seg.Clear();

            // ip_to_ping and port_to_ping are declared inside the loop bodies, so each task
            // captures its own pair.
            for (int port_index = 0; port_index < s_int_array_listening_ports.Length; port_index++) {
              int port_to_ping = s_int_array_listening_ports[port_index];
              // The count goes up before the task starts, so the wait below cannot see zero while
              // a probe is still pending.
              IncreasePingCount();
              Task.Run(() => {
                if (NetworkConnect.Ping(ip_to_ping, port_to_ping, timeout: 500, retry: 0)) {
                  try {
                    SeldeNex.SocketConnections.SocketConnectionMessage msg =
                      SocketConnectionHandler.ConnectToSocket(ip_to_ping,
                        port_to_ping, new SocketConnectionMessage() {
                          CMD = SocketConnectionCMD.RequestSerialNumber });
                    // A null reply throws here; the catch below still lowers the count, so each
                    // probe lowers it exactly once.
                    if (msg.CMD != SocketConnectionCMD.InvalidMessage) {
                      string dev_sn = msg.SystemStatus.Inverter.InverterSN;
                      // Probe tasks add to the list at the same time.
                      lock (list_of_ip) {
                        list_of_ip.Add($"{dev_sn}@{ip_to_ping}:{port_to_ping}");
                      }
                    }

                    DecreasePingCount();
                  } catch {
                    DecreasePingCount();
                  }
                } else {
                  DecreasePingCount();
                }
              });
            }
          }

          // Has no time limit, so it waits for the slowest probe.
          while (PingCount > 0) {
            await Task.Delay(1000);
          }

          // Runs on a thread-pool thread, not on the caller's context.
          found(list_of_ip);
        } catch (Exception e) {
          LowLevelExceptionHandler.HandleException(
            e, "ScanDevicesInLAN_Legacy", "DevicePairingHandler", "App");
          found(new List<string>());
        }
      });
    }

    /// <summary>
    /// Cancels before closing, so when the close wakes the receive loop it sees the cancelled token
    /// and breaks. Setting both fields to null lets the next scan start a new pair. Errors are
    /// logged, not thrown.
    /// </summary>
    public static void CancelBroadcast() {
      try {
        s_canceltoken_taskcontrol?.Cancel();
        s_canceltoken_taskcontrol?.Dispose();
        s_socket_udp_receiver?.Close();
        s_socket_udp_receiver?.Dispose();
        s_canceltoken_taskcontrol = null;
        s_socket_udp_receiver = null;
      } catch (Exception e) {
        LowLevelExceptionHandler.HandleException(e, "CancelBroadcast", "DevicePairingHandler", "App");
      }
    }

    /// <summary>
    /// Clears the reported IDs and starts the multicast pair if it is not already running. It then
    /// sweeps once with the real mask and once with 255.255.255.0. found_event can be called from
    /// many threads at once. ct stops only the sweeps, not the multicast pair.
    /// </summary>
    public static async Task<bool> ScanDevicesInLAN(Action<string> found_event,
      Action<Exception> error, CancellationToken ct = default)
    {
      bool to_return = false;
      try {
        s_list_ip_list.Clear();
        ScanDevicesInLANBroadcast(found_event);
        NetworkConnect.GetLocalIPAndSubnetMask(out IPAddress local_ip, out IPAddress subnet_mask);
        to_return = await ScanDeviceWithIPSetup(found_event, error, local_ip, subnet_mask, ct);
        subnet_mask = IPAddress.Parse("255.255.255.0");
        // The return value comes from this second sweep only; duplicate IDs from the two passes
        // are filtered by s_list_ip_list.
        to_return = await ScanDeviceWithIPSetup(found_event, error, local_ip, subnet_mask, ct);
      } catch (Exception e) {
        LowLevelExceptionHandler.HandleException(e, "ScanDeviceWithIPSetup", "DevicePairingHandler", "App");
        to_return = false;
      }
      return to_return;
    }

    /// <summary>
    /// If the user is logged in, asks the web API for the serials on that account and passes them
    /// to received; if not, calls need_to_login. The callbacks run on a thread-pool thread.
    /// </summary>
    public static async void GetDevicesFromCloud(Action<List<string>> received, Action need_to_login,
      Action need_password = null)
    {
      await Task.Run(async () =>
      {
        if (ConfigData.Instance.HasLoggedIn) {
          var req = new NetworkConnect.WebAPIRequest() {
            Username = ConfigData.Instance.CloudUsername
          };
          NetworkConnect.WebAPIReceivedData response =
            await NetworkConnect.ContactWebAPI(NetworkConnect.APIType.GET_USER_SERIALNUMBER, req);
          // A null or cancelled response is reported as an empty list, not as an error.
          if (response != null && response.Success) {
            List<string> serial_nums = new List<string>();
            foreach (var sn in response.ProductsInfo) {
              serial_nums.Add(sn.SerialNumber);
            }

            received(serial_nums);
          } else {
            received(new List<string>());
          }
        } else {
          need_to_login();
        }
      });
    }

    /// <summary>
    /// Pings each history entry at its stored address and port (500 ms, 3 retries) and asks for its
    /// serial. found receives "serial@ip:port" for each entry that answers with the same serial.
    /// The wait polls every 100 ms.
    /// </summary>
    public static async void FindDeviceFromHistoryList(Action<string[]> found) {
      try {
        ConcurrentQueue<string> queue = new ConcurrentQueue<string>();
        PingCount = 0;
        await Task.Run(async () => {
          foreach (var device in ConfigData.Instance.ConnectedDeviceHistoryList) {
            IncreasePingCount();
            Task.Run(() => {
              try {
                // A port that is not a number throws here; the catch still lowers the count.
                if (NetworkConnect.Ping(device.IPAddress, int.Parse(device.Port), timeout: 500, retry: 3)) {
                  var response = SocketConnectionHandler.ConnectToSocket(
                    device.IPAddress, int.Parse(device.Port), new SocketConnectionMessage() {
                    CMD = SocketConnectionCMD.RequestSerialNumber });
                  // A different device now at the stored address is not reported, because its
                  // serial will not match.
                  if (response.CMD != SocketConnectionCMD.InvalidMessage &&
                      response.SystemStatus.Inverter.InverterSN.Equals(device.SerialNumber)) {
                    queue.Enqueue($"{device.SerialNumber}@{device.IPAddress}:{device.Port}");
                  }
                }
                DecreasePingCount();
              } catch {
                DecreasePingCount();
              }
            });
          }

          while (PingCount > 0) {
            await Task.Delay(100);
          }
        });
        found?.Invoke(queue.ToArray());
      } catch (Exception e) {
        LowLevelExceptionHandler.HandleException(e, "GetDevicesFromCloud", "DevicePairingHandler", "App");
      }
    }

    /// <summary>
    /// Same address walk as the legacy sweep, but each new device is reported at once through
    /// found_event. ct is checked before each address and each port and is also passed to Task.Run.
    /// The result is false only when cancellation is seen inside those loops; finishing normally or
    /// failing both give true, and a failure is also passed to error.
    /// </summary>
    private static async Task<bool> ScanDeviceWithIPSetup(Action<string> found_event,
      Action<Exception> error, IPAddress local_ip, IPAddress subnet_mask,
      CancellationToken ct = default)
    {
      bool to_return = false;
      await Task.Run(async () => {
        try {
          // Without an address or mask nothing can be swept; the catch below logs this and passes
          // it to error.
          if (local_ip == null || subnet_mask == null)
            throw new UserFriendlyException("No local IP address") {
              Description        = "Ensure phone has a fully established WiFi connection.",
              ShouldRetryAction = true
            };

          PingCount = 0;

          string[] mask_segment = subnet_mask.ToString().Split('.');
          int mask_acc = 0;

          for (int i = 0; i < mask_segment.Length; i++) {
            if (mask_segment[i] != "255") {
              mask_acc++;
            }
          }

          string[] ip_seg = local_ip.ToString().Split('.');
          StringBuilder sb = new StringBuilder();
          for (int i = 0; i < ip_seg.Length - mask_acc; i++) {
            sb.Append(ip_seg[i]);
            sb.Append(".");
          }

          long times = (long) Math.Pow(0xFF, mask_acc);

          List<int> list_of_dot_seg = new List<int>();

          for (int i = 0; i < times; i++) {
            if (ct.IsCancellationRequested)
              return;
            int seg = i;
            for (int j = 0; j < mask_acc; j++) {
              list_of_dot_seg.Add(seg % 0xFF);
              seg /= 0xFF;
            }
            list_of_dot_seg.Reverse();
            string ip_to_ping = sb.ToString();
            for (int j = 0; j < list_of_dot_seg.Count; j++) {
              ip_to_ping += (j != list_of_dot_seg.Count - 1)
              ? list_of_dot_seg[j] + "."
              : list_of_dot_seg[j].ToString();
            }

            ip_to_ping.Remove(ip_to_ping.Length - 1);
            list_of_dot_seg.Clear();

            for (int port_index = 0; port_index < s_int_array_listening_ports.Length; port_index++) {
              if (ct.IsCancellationRequested)
                return;
              IncreasePingCount();
              int ping_port = s_int_array_listening_ports[port_index];
              Task.Run(() => {
                try {
                  string ip = ip_to_ping;
                  int port = ping_port;
                  // 500 ms timeout with one retry.
                  if (NetworkConnect.Ping(ip, port, timeout: 500, retry: 1)) {
                    SocketConnectionMessage msg =
                      SocketConnectionHandler.ConnectToSocket(ip, port,
                        new SocketConnectionMessage() {
                          CMD = SocketConnectionCMD.RequestSerialNumber });
                    if (msg.CMD != SocketConnectionCMD.InvalidMessage) {
                      string dev_sn = msg.SystemStatus.Inverter.InverterSN;
                      string id = $"{dev_sn}@{ip}:{port}";
                      // Only the first time an ID is seen raises found_event, whether it came from
                      // this sweep, the other pass or the multicast receiver.
                      if (s_list_ip_list.AddIfNotExist(id)) {
                        found_event(id);
                      }
                    }
                  }
                } catch { }

                // Lowered after the try, so every probe that started lowers the count once, even
                // when it throws.
                DecreasePingCount();
              }, ct); 
            }
          }

          // The loop polls once a second until every probe task has finished. A cancelled scan
          // ends here without a report, as the loops above do; probes not yet started never run.
          while (PingCount > 0 && !ct.IsCancellationRequested) {
            await Task.Delay(1000);
          }

          to_return = true;
        } catch (Exception e) {
          LowLevelExceptionHandler.HandleException(e, "ScanDeviceWithIPSetup", "DevicePairingHandler", "App");
          error?.Invoke(e);
          to_return = true;
        }
      });
      return to_return;
    }

    /// <summary>
    /// Because of the null-token check, repeated ScanDevicesInLAN calls share one running sender
    /// and receiver.
    /// </summary>
    private static void ScanDevicesInLANBroadcast(Action<string> found_event) {
      if (s_canceltoken_taskcontrol == null) {
        s_canceltoken_taskcontrol = new CancellationTokenSource();
        ScanDevicesInLANBroadcast_Receive(found_event, s_canceltoken_taskcontrol.Token);
        ScanDevicesInLANBroadcast_Broadcast(s_canceltoken_taskcontrol.Token);
      }
    }

    private static async void ScanDevicesInLANBroadcast_Broadcast(CancellationToken token) {
      await Task.Run(() => {
        // CancelBroadcast cancels the token; the PING then stops within one second.
        while (!token.IsCancellationRequested) {
          try
          {
            using (Socket skt_udp_broadcaster = new Socket(AddressFamily.InterNetwork, 
              SocketType.Dgram, ProtocolType.Udp))
            {
              SocketConnectionMessage message = new SocketConnectionMessage();
              message.CMD = SocketConnectionCMD.PING;
              IPAddress ipaddr_multicast = IPAddress.Parse("224.5.6.7");
              skt_udp_broadcaster.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
              new MulticastOption(ipaddr_multicast));
              // A TTL of 2 lets the packet cross at most one router.
              skt_udp_broadcaster.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 2);
              skt_udp_broadcaster.Connect(ipaddr_multicast, 28081);
              byte[] serialized_message = SocketConnectionMessage.Serialize(message);
              // The frame is a 4-byte length in host byte order followed by the message, which is
              // the layout the receiver parses.
              byte[] serialized_message_len = BitConverter.GetBytes((uint) serialized_message.Length);
              byte[] sendbyte = new byte[serialized_message.Length + serialized_message_len.Length];
              serialized_message_len.CopyTo(sendbyte, 0);
              serialized_message.CopyTo(sendbyte, serialized_message_len.Length);
              skt_udp_broadcaster.Send(sendbyte);
            }
            // Blocks the pool thread, and the wait is not cut short by the token.
            Task.Delay(1000).Wait();
          }
          catch (OperationCanceledException)
          {
            break;
          }
          catch (Exception)
          {

          }
          
        }
      });
      
    }

    /// <summary>
    /// Joins the multicast group and binds port 28082 on every interface, then reads datagrams
    /// until cancelled. For each PONG, a task finds the sender's port with ValidatePort, asks for
    /// the serial and reports the ID if it is new. If setup throws, the error is logged and the
    /// receiver ends.
    /// </summary>
    private static async void ScanDevicesInLANBroadcast_Receive(Action<string> found_event,
      CancellationToken token) {
      await Task.Run(() => {
        try {
          s_socket_udp_receiver =
            new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
          IPAddress ip_addr_multicast = IPAddress.Parse("224.5.6.7");
          s_socket_udp_receiver.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
            new MulticastOption(ip_addr_multicast, IPAddress.Any));
          s_socket_udp_receiver.Bind(new IPEndPoint(IPAddress.Any, 28082));

          while (true) {
            try
            {
              // Checked before each blocking receive; the exception breaks the loop through the
              // catch below.
              if (token.IsCancellationRequested) {
                token.ThrowIfCancellationRequested();
              }
              // A message must fit in 1024 bytes, 4 of which hold the length.
              byte[] recbyte = new byte[1024];
              EndPoint remotehost = new IPEndPoint(IPAddress.Any, 28082);
              int received_len = s_socket_udp_receiver.ReceiveFrom(recbyte, ref remotehost);
              // Drops datagrams too short to hold the 4-byte length.
              if (received_len < sizeof(uint)) {
                continue;
              }

              uint byteCount = BitConverter.ToUInt32(recbyte, 0);
              // The stated length must fit in what arrived: a 20-byte datagram allows up to 16.
              // Any extra bytes are ignored.
              if (byteCount > (uint) (received_len - sizeof(uint))) {
                continue;
              }
              byte[] finalbyte = new byte[byteCount];
              Array.Copy(recbyte, 4, finalbyte, 0, byteCount);

              SocketConnectionMessage received_message =
              SocketConnectionMessage.Deserialize(finalbyte);
              if (received_message.CMD == SocketConnectionCMD.PONG) {
                Task.Run(async () => {
                  // The endpoint prints as "address:port", so the part before the colon is the
                  // IPv4 address.
                  string ip_str = remotehost.ToString().Split(':')[0];
                  // If no port confirms, ValidatePort throws, this task ends and the device is not
                  // reported.
                  int port = await ValidatePort(ip_str);

                  // Asks for the serial a second time, on the port ValidatePort chose.
                  SocketConnectionMessage msg =
                  SocketConnectionHandler.ConnectToSocket(ip_str, port, new SocketConnectionMessage() {
                    CMD = SocketConnectionCMD.RequestSerialNumber
                  });
                  if (msg.CMD != SocketConnectionCMD.InvalidMessage) {
                    string dev_sn = msg.SystemStatus.Inverter.InverterSN;
                    string id = $"{dev_sn}@{ip_str}:{port}";
                    if (s_list_ip_list.AddIfNotExist(id)) {
                      found_event(id);
                    }
                  }
                });
              }
            }
            catch (OperationCanceledException)
            {
              break;
            }
            catch (Exception)
            {

            }
          }
        } catch (Exception ex) {
          LowLevelExceptionHandler.HandleException(ex, "ScanDevicesInLANBroadcast_Receive", "DevicePairingHandler", "App");
        }
      });

    }

    /// <summary>
    /// The device list that a device's hotspot serves over HTTP on the port, as text; empty when
    /// nothing answers there.
    /// </summary>
    public static async Task<string> GetDeviceListWithPort(string ip, int port) {
      // Uses a new client for each call with a 5-second timeout. A timeout, a refused connection
      // or a non-success status all give an empty string.
      try {
        using (var client = new System.Net.Http.HttpClient() { Timeout = TimeSpan.FromSeconds(5) }) {
          return await client.GetStringAsync($"http://{ip}:{port}/");
        }
      } catch (Exception) {
        return string.Empty;
      }
    }

    /// <summary>
    /// Whether the device list names a device at the address, as serial@ip:port.
    /// </summary>
    public static bool OnCheckQuanotiaDevice(string ip, string device_list) {
      // A null list gives false. The colon after the address stops a match on a longer address
      // that starts with it: x.y.z.4 does not match "@x.y.z.45:".
      return device_list != null && device_list.Contains($"@{ip}:");
    }
  }
}
