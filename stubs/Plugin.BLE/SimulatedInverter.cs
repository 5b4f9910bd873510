// Stands in for the inverter's Bluetooth LE side (no radio here): one simulated inverter offering the
// onboarding service, with the device stand-in's serial number, Wi-Fi networks and LAN address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE
{
    /// <summary>
    /// The inverter as a phone sees it over BLE. It advertises the serial number without "RB" and
    /// answers the onboarding characteristics: versions, the Wi-Fi networks it sees, a credentials
    /// write it joins with (checked against the network's password), an IoT hub write, the status
    /// code those move, and its LAN address once it is on a network. Settings, as the device
    /// stand-in's: LORVITIX_DEVICE_SERIAL ("RB000123"), LORVITIX_DEVICE_WIFI
    /// ("HomeWiFi=sunshine42;Neighbour-5G=letmein99"); its LAN address is 10.77.0.1.
    /// </summary>
    internal class SimulatedInverter : IDevice
    {
        public static readonly Guid ServiceUuid = Guid.Parse("3B8D9532-ABD4-4F22-B1A5-717589EE84CB");
        static readonly Guid RossVersionUuid = Guid.Parse("0E531536-1FA2-4867-AD78-DFD4949731DF");
        static readonly Guid ProtocolVersionUuid = Guid.Parse("951A87A5-5DE0-4A06-B846-871B0C0CCAEF");
        static readonly Guid WifiListUuid = Guid.Parse("720BD6A4-5085-4CE7-AEE7-3644DBA6E5DC");
        static readonly Guid CredentialsUuid = Guid.Parse("AC316D7E-8ADB-4D78-A7F8-DF628DB2CFFC");
        static readonly Guid IoTHubUuid = Guid.Parse("2C4F41FF-9788-41AD-A891-ABE3A07984CF");
        static readonly Guid StatusUuid = Guid.Parse("caec2ebc-e1d9-11e6-bf01-fe55135034f2");
        static readonly Guid LocalIpAddressUuid = Guid.Parse("70BD30BB-5299-4C1E-A16D-650CB763F82A");

        // Status codes of the onboarding protocol.
        const int None = 0, BluetoothClientConnected = 50, OnboardInverterAttempt = 300, OnboardInverterFailed = 350,
            OnboardInverterSucceeded = 400, IoTConnectionAttempt = 500, IoTConnectionSucceeded = 600, IoTConnectionFailed = 700;

        // How long joining a network and connecting to the IoT hub take.
        static readonly TimeSpan JoinTime = TimeSpan.FromSeconds(8);
        static readonly TimeSpan IoTConnectTime = TimeSpan.FromSeconds(3);

        // One BLE packet: the inverter does not split the Wi-Fi list.
        const int Mtu = 256;

        const string RossVersion = "1.5.20.0";
        const string BleProtocolVersion = "1";
        const string LanAddress = "10.77.0.1";

        readonly object m_lock = new object();
        readonly Dictionary<string, string> m_networks;
        readonly Service m_service;
        int m_status = None;
        bool m_joining;
        bool m_joined;
        string m_iot_host;
        string m_iot_key;
        int m_attempt;

        SimulatedInverter(string serial, Dictionary<string, string> networks)
        {
            Name = serial.StartsWith("RB") ? serial.Substring(2) : serial;
            m_networks = networks;
            m_service = new Service(ServiceUuid, new[]
            {
                new Characteristic(RossVersionUuid, () => Encoding.UTF8.GetBytes(RossVersion), null),
                new Characteristic(ProtocolVersionUuid, () => Encoding.UTF8.GetBytes(BleProtocolVersion), null),
                new Characteristic(WifiListUuid, ReadWifiList, null),
                new Characteristic(CredentialsUuid, null, WriteCredentials),
                new Characteristic(IoTHubUuid, null, WriteIoTHub),
                new Characteristic(StatusUuid, ReadStatus, null),
                new Characteristic(LocalIpAddressUuid, ReadLocalIpAddress, null),
            });
        }

        public static SimulatedInverter FromEnvironment()
        {
            var networks = new Dictionary<string, string>();
            string wifi = Environment.GetEnvironmentVariable("LORVITIX_DEVICE_WIFI") ?? "HomeWiFi=sunshine42;Neighbour-5G=letmein99";
            foreach (string pair in wifi.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int at = pair.IndexOf('=');
                if (at > 0)
                {
                    networks[pair.Substring(0, at)] = pair.Substring(at + 1);
                }
            }
            return new SimulatedInverter(Environment.GetEnvironmentVariable("LORVITIX_DEVICE_SERIAL") ?? "RB000123", networks);
        }

        public Guid Id { get; } = Guid.Parse("5a1a0000-0000-4000-8000-000000000123");
        public string Name { get; }
        /// <summary>
        /// Fixed in this stub. Plugin.BLE's device reports the signal strength measured in the
        /// scan.
        /// </summary>
        public int Rssi => -58;

        /// <summary>
        /// The cancellation token is ignored, and asking for any service moves a fresh status from
        /// None to BluetoothClientConnected. Plugin.BLE's device only discovers services; an
        /// unknown id gives null in both.
        /// </summary>
        public Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = default)
        {
            lock (m_lock)
            {
                if (m_status == None)
                {
                    m_status = BluetoothClientConnected;
                }
            }
            return Task.FromResult<IService>(id == ServiceUuid ? m_service : null);
        }

        public void Dispose()
        {
        }

        byte[] ReadWifiList()
        {
            var bytes = Encoding.UTF8.GetBytes(new JArray(m_networks.Keys.ToArray()).ToString(Newtonsoft.Json.Formatting.None));
            return bytes.Take(Mtu).ToArray();
        }

        byte[] ReadStatus()
        {
            lock (m_lock)
            {
                return BitConverter.IsLittleEndian ? BitConverter.GetBytes(m_status) : BitConverter.GetBytes(m_status).Reverse().ToArray();
            }
        }

        byte[] ReadLocalIpAddress()
        {
            lock (m_lock)
            {
                return Encoding.UTF8.GetBytes(m_joined ? LanAddress : string.Empty);
            }
        }

        /// <summary>
        /// {"S":ssid,"P":password}: a new onboarding. The inverter tries to join the network; it gets
        /// on only with the network's password.
        /// </summary>
        void WriteCredentials(byte[] data)
        {
            var request = JObject.Parse(Encoding.UTF8.GetString(data));
            string ssid = (string)request["S"], password = (string)request["P"];
            int attempt;
            lock (m_lock)
            {
                attempt = ++m_attempt;
                m_status = OnboardInverterAttempt;
                m_joining = true;
                m_joined = false;
                m_iot_host = m_iot_key = null;
            }
            Task.Delay(JoinTime).ContinueWith(_ =>
            {
                bool connect_iot;
                lock (m_lock)
                {
                    if (attempt != m_attempt)
                    {
                        return;
                    }
                    m_joining = false;
                    m_joined = ssid != null && m_networks.TryGetValue(ssid, out string key) && key == password;
                    m_status = m_joined ? OnboardInverterSucceeded : OnboardInverterFailed;
                    connect_iot = m_iot_key != null;
                }
                if (connect_iot)
                {
                    ConnectIoTHub(attempt);
                }
            });
        }

        /// <summary>
        /// {"H":hostName,"S":key}: the inverter connects to the IoT hub once it is on a network.
        /// </summary>
        void WriteIoTHub(byte[] data)
        {
            var request = JObject.Parse(Encoding.UTF8.GetString(data));
            int attempt;
            bool joining;
            lock (m_lock)
            {
                attempt = m_attempt;
                joining = m_joining;
                m_iot_host = (string)request["H"] ?? string.Empty;
                m_iot_key = (string)request["S"] ?? string.Empty;
            }
            if (!joining)
            {
                ConnectIoTHub(attempt);
            }
        }

        /// <summary>
        /// Without a network, a host name or a key, the connection fails.
        /// </summary>
        void ConnectIoTHub(int attempt)
        {
            lock (m_lock)
            {
                m_status = IoTConnectionAttempt;
            }
            Task.Delay(IoTConnectTime).ContinueWith(_ =>
            {
                lock (m_lock)
                {
                    if (attempt == m_attempt)
                    {
                        m_status = m_joined && m_iot_host != string.Empty && m_iot_key != string.Empty ? IoTConnectionSucceeded : IoTConnectionFailed;
                    }
                }
            });
        }

        private class Service : IService
        {
            private readonly Characteristic[] m_characteristics;

            public Service(Guid id, Characteristic[] characteristics)
            {
                Id = id;
                m_characteristics = characteristics;
            }

            public Guid Id { get; }

            public Task<ICharacteristic> GetCharacteristicAsync(Guid id)
            {
                return Task.FromResult<ICharacteristic>(m_characteristics.FirstOrDefault(c => c.Id == id));
            }

            public void Dispose()
            {
            }
        }

        private class Characteristic : ICharacteristic
        {
            private readonly Func<byte[]> m_read;
            private readonly Action<byte[]> m_write;

            public Characteristic(Guid id, Func<byte[]> read, Action<byte[]> write)
            {
                Id = id;
                m_read = read;
                m_write = write;
            }

            public Guid Id { get; }
            /// <summary>
            /// Kept but never read here. In Plugin.BLE it chooses whether the write waits for the
            /// device's response.
            /// </summary>
            public CharacteristicWriteType WriteType { get; set; }

            /// <summary>
            /// The cancellation token is ignored and the handler runs synchronously, so each read
            /// returns the inverter's state at the moment of the call.
            /// </summary>
            public Task<byte[]> ReadAsync(CancellationToken cancellationToken = default)
            {
                if (m_read == null)
                {
                    throw new InvalidOperationException("Characteristic does not support read.");
                }
                return Task.FromResult(m_read());
            }

            /// <summary>
            /// The cancellation token is ignored, and the result is true whenever the handler
            /// returns. A handler's exception, such as one from unparsable JSON in a credentials
            /// write, is thrown from the call itself and not through the returned task.
            /// </summary>
            public Task<bool> WriteAsync(byte[] data, CancellationToken cancellationToken = default)
            {
                if (m_write == null)
                {
                    throw new InvalidOperationException("Characteristic does not support write.");
                }
                m_write(data);
                return Task.FromResult(true);
            }
        }
    }
}
