// Stands in for the device (inverter with its controller): its state and its answer to each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using SeldeNex;
using SeldeNex.App.Status;
using SeldeNex.Enums;
using SeldeNex.SocketConnections;

namespace Device
{
    /// <summary>
    /// The device's state: status that changes with time, installer settings, device configuration,
    /// PIN, Wi-Fi, IoT appliances, clock and time zone, firmware update. Answer gives the reply to a
    /// socket command; a write changes what later reads return. All members are thread-safe.
    /// </summary>
    public class DeviceState
    {
        // Loads switched by the relays (W) and the battery's limits.
        private static readonly double[] s_relay_load = { 2400, 750, 400, 1000 };
        private const double const_pv_peak = 6600;
        private const double const_battery_max_power = 5000;
        private const double const_battery_capacity_ah = 189;
        private const double const_battery_nominal_v = 51.2;

        private readonly object m_lock = new object();
        private readonly DeviceSettings m_settings;
        private readonly Random m_random = new Random(7);
        private readonly DateTime m_started = DateTime.UtcNow;

        private string m_pin;
        private bool m_pin_enabled;
        private InstallerSettings m_installer_setting;
        private DeviceConfiguration m_device_configuration;
        private List<IoTDevice> m_iot_devices;
        private string m_iot_connection_string;
        private string m_joined_wifi;
        private string m_time_zone;
        private TimeSpan m_clock_offset = TimeSpan.Zero;
        private bool m_has_time_synced;
        private string m_firmware_version;
        private DateTime? m_update_started;
        private string m_update_version;
        private bool m_update_fails;
        // The controller's scheduled tasks (name: program) and the files copied to it (Windows path: bytes).
        private readonly Dictionary<string, string> m_tasks = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "RBEnvSetup", @"c:\Data\Users\Administrator\Documents\EnvSetup.cmd" },
            { "RBCommandInvoker", @"c:\Data\Users\Administrator\Documents\CommandInvoker.exe" }
        };
        private readonly Dictionary<string, byte[]> m_files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        // Simulation: battery charge, energy counters, relay run time.
        private DateTime m_last_tick;
        private double m_soc = 62;
        private double m_pv_day = 8.4, m_pv_total = 10250.0;
        private double m_import_day = 3.1, m_import_total = 4120.0;
        private double m_export_day = 2.2, m_export_total = 3890.0;
        private double m_charge_day = 4.0, m_discharge_day = 3.2;
        private double m_load_day = 9.6, m_backup_day = 1.4;
        private readonly double[] m_relay_minutes = new double[4];

        public DeviceState(DeviceSettings settings)
        {
            m_settings = settings;
            m_pin = settings.Pin ?? string.Empty;
            m_pin_enabled = m_pin.Length > 0;
            m_joined_wifi = settings.JoinedWiFi ?? string.Empty;
            m_time_zone = settings.TimeZone;
            m_firmware_version = settings.FirmwareVersion;
            m_last_tick = m_started;
            m_installer_setting = new InstallerSettings()
            {
                IsLimitExportPower = false,
                LimitExportPower = 5000,
                ShadowScan = false,
                SafetyCountry = SystemStatusEnums.Country.Australia,
                OffGridCharge = false,
                BackupOn = true,
                BatteryChargeSettingsAuto = new BattChargeSettings() { Voltage = 58.1, Current = 119 },
                BatteryDischargeSettingsAuto = new BattChargeSettings() { Voltage = 45.2, Current = 119 },
                BatteryChargeSettingsCustom = new BattChargeSettings() { Voltage = 58.1, Current = 119 },
                BatteryDischargeSettingsCustom = new BattChargeSettings() { Voltage = 45.2, Current = 119 },
                ChargeCurrentOverride = 0,
                DischargeCurrentOverride = 0,
                MinimumSoC = 30,
                MinimumSoCOffGrid = 10,
                PowerFactor = 1.0,
                FloatSettingsEnable = false,
                SetBatteryFloat = new BattFloatSettings() { Voltage = 0, Current = 0, Time = 0, index = SystemStatusEnums.BatteryIndex.Lithium_Ion },
                DredSubscribed = false,
                BatteryCapacity = 189,
                RelayConnections = new[] { true, true, true, false },
                RelayNames = new[] { "Hot water", "Pool pump", "Garage", "Relay 4" },
                IoTConnectionSetup = true,
                EnableMobileNetwork = false,
                MobileNetworkProviderProfile = string.Empty,
                BMSDetected = true,
                UpdateFirmware = false,
                RetrofitMode = false,
                DateTimeUpdated = m_started,
                fanMode = FanMode.Auto,
                BatteryManufacturer = SeldeNex.BatteryManufacturer.LG,
                BatteryModel = SeldeNex.BatteryModel.LG_RESU_10,
                BatteryType = BattType.LG_Resu_V1
            };
            m_iot_devices = new List<IoTDevice>()
            {
                new IoTDevice() { ID = "iot-plug-01", Model = "Smart plug 10A", Name = "Washing machine", Type = SystemStatusEnums.IoTDeviceType.Plug, Status = SystemStatusEnums.Status.On },
                new IoTDevice() { ID = "iot-ac-01", Model = "Split system 5kW", Name = "Living room AC", Type = SystemStatusEnums.IoTDeviceType.AC, Status = SystemStatusEnums.Status.Off }
            };
            m_device_configuration = new DeviceConfiguration()
            {
                DeviceSerialNumber = settings.SerialNumber,
                TimeZoneId = settings.TimeZone,
                DeviceModel = "Hybrid 5kW",
                DateTimeUpdated = m_started.ToString("yyyy-MM-dd HH:mm:ss"),
                Notifications = Enum.GetValues(typeof(DeviceConfiguration.IOTRule_Notification)).Cast<int>()
                    .Select((rule, index) => new NotificationSetting() { Id = index + 1, RuleId = rule, Enabled = rule < 200 }).ToList(),
                DispatchableLoads = Enumerable.Range(0, 4)
                    .Select(i => new DispatchableLoadSetting() { ID = ((SystemStatusEnums.RelayID)i).ToString(), Name = m_installer_setting.RelayNames[i], Type = "Auto" }).ToList(),
                IoTDevices = m_iot_devices.Select(d => new IoTDeviceSetting() { ID = d.ID, Name = d.Name, Type = "Auto" }).ToList()
            };
        }

        public string SerialNumber => m_settings.SerialNumber;

        /// <summary>The IoT hub connection string the app last sent with its installer settings.</summary>
        public string IoTConnectionString => m_iot_connection_string;

        /// <summary>
        /// The reply to one request, as the device gives it: the PIN gate first, then the command.
        /// </summary>
        public SocketConnectionMessage Answer(SocketConnectionMessage request)
        {
            lock (m_lock)
            {
                var gate = CheckPIN(request);
                if (gate != SocketConnectionCMD.NotValid)
                {
                    return new SocketConnectionMessage() { CMD = gate };
                }

                switch (request.CMD)
                {
                    case SocketConnectionCMD.RequestSerialNumber:
                        return new SocketConnectionMessage()
                        {
                            CMD = request.CMD,
                            SystemStatus = new SystemStatus() { Inverter = new InverterStatus() { InverterSN = SerialNumber, FirmwareVersion = m_firmware_version } }
                        };
                    case SocketConnectionCMD.RequestStatus:
                        return new SocketConnectionMessage() { CMD = request.CMD, SystemStatus = Snapshot() };
                    case SocketConnectionCMD.REQUEST_INSTALLER_SETTING:
                        return new SocketConnectionMessage() { CMD = request.CMD, InstallerSetting = Copy(m_installer_setting) };
                    case SocketConnectionCMD.ApplyInstallerSettingCommand:
                        if (request.InstallerSetting == null)
                            return Fail();
                        ApplyInstallerSetting(request.InstallerSetting);
                        m_iot_connection_string = request.IoTConnectionString ?? m_iot_connection_string;
                        return new SocketConnectionMessage() { CMD = SocketConnectionCMD.ApplyInstallerSettingCommandAck, InstallerSetting = Copy(m_installer_setting) };
                    case SocketConnectionCMD.GetDeviceConfiguration_Req:
                        return new SocketConnectionMessage() { CMD = request.CMD, DeviceConfiguration = Copy(m_device_configuration) };
                    case SocketConnectionCMD.SetDeviceConfiguration_Req:
                        if (request.DeviceConfiguration == null)
                            return Fail();
                        m_device_configuration = request.DeviceConfiguration;
                        return new SocketConnectionMessage() { CMD = SocketConnectionCMD.SetDeviceConfiguration_Res_S, DeviceConfiguration = Copy(m_device_configuration) };
                    case SocketConnectionCMD.GetWifiList:
                        return new SocketConnectionMessage()
                        {
                            CMD = SocketConnectionCMD.SendingWiFiList,
                            ExConInfo = new ExternalConnectionInformation() { WiFiSSID = m_joined_wifi, SSIDs = m_settings.WiFiNetworks.Keys.ToList() }
                        };
                    case SocketConnectionCMD.SendingConnectWiFiRequest:
                        if (request.ExConInfo == null || !m_settings.WiFiNetworks.TryGetValue(request.ExConInfo.WiFiSSID ?? string.Empty, out string password)
                            || password != request.ExConInfo.WiFiPWD)
                            return Fail();
                        m_joined_wifi = request.ExConInfo.WiFiSSID;
                        return new SocketConnectionMessage() { CMD = SocketConnectionCMD.WiFiConnectSucceed, ExConInfo = new ExternalConnectionInformation() { WiFiSSID = m_joined_wifi } };
                    case SocketConnectionCMD.GetExConfigs_Req:
                        return new SocketConnectionMessage()
                        {
                            CMD = request.CMD,
                            ExConInfo = new ExternalConnectionInformation() { WiFiSSID = m_joined_wifi, SSIDs = m_settings.WiFiNetworks.Keys.ToList() }
                        };
                    case SocketConnectionCMD.SETTING_PASSWORD:
                        string new_pin = request.PINInfo?.NewPIN ?? string.Empty;
                        bool pin_ok = new_pin.Length == 4 && new_pin.All(char.IsDigit);
                        if (pin_ok)
                        {
                            m_pin = new_pin;
                            m_pin_enabled = true;
                        }
                        return new SocketConnectionMessage() { CMD = SocketConnectionCMD.SETTED_PASSWORD, PINInfo = new PINInfo() { PINSettingResult = pin_ok } };
                    case SocketConnectionCMD.PIN_VERIFICATION_REQUEST_SOCKET:
                        return new SocketConnectionMessage() { CMD = SocketConnectionCMD.PIN_VERIFICATION_RESPOND_SOCKET, PINInfo = new PINInfo() { IsPINEnable = IsPINActive } };
                    case SocketConnectionCMD.PIN_ACTIVE_REQUEST_SOCKET:
                        m_pin_enabled = true;
                        return new SocketConnectionMessage() { CMD = SocketConnectionCMD.PIN_ACTIVE_CONFIRM_SOCKET, PINInfo = new PINInfo() { IsPINEnable = IsPINActive } };
                    case SocketConnectionCMD.PIN_INACTIVE_REQUEST_SOCKET:
                        m_pin_enabled = false;
                        return new SocketConnectionMessage() { CMD = SocketConnectionCMD.PIN_INACTIVE_CONFIRM_SOCKET, PINInfo = new PINInfo() { IsPINEnable = IsPINActive } };
                    case SocketConnectionCMD.CMD_Control_SyncTime:
                        // Windows refuses a zone it does not know.
                        if (request.SetTimeInfo == null || (!string.IsNullOrEmpty(request.SetTimeInfo.ZoneToSet) && !TimeZoneInfo.TryFindSystemTimeZoneById(request.SetTimeInfo.ZoneToSet, out _)))
                            return Fail();
                        SetClock(request.SetTimeInfo.TimeToSet, request.SetTimeInfo.ZoneToSet);
                        return new SocketConnectionMessage() { CMD = SocketConnectionCMD.CMD_Response_Success };
                    case SocketConnectionCMD.REQUEST_IOT_DEVICE_NAME:
                        return new SocketConnectionMessage() { CMD = request.CMD, SystemStatus = new SystemStatus() { IoTDevices = Copy(m_iot_devices) } };
                    case SocketConnectionCMD.REQUEST_UPDATE_IOT_DEVICE_NAME:
                        var renames = request.SystemStatus?.IoTDevices;
                        if (renames == null || renames.Count == 0 || renames.Any(r => m_iot_devices.All(d => d.ID != r.ID) || string.IsNullOrEmpty(r.Name)))
                            return Fail();
                        foreach (var rename in renames)
                        {
                            m_iot_devices.First(d => d.ID == rename.ID).Name = rename.Name;
                        }
                        return new SocketConnectionMessage() { CMD = request.CMD, SystemStatus = new SystemStatus() { IoTDevices = Copy(m_iot_devices) } };
                    default:
                        return Fail();
                }
            }
        }

        /// <summary>
        /// The PIN gate. A device without a PIN asks for one (NoPIN) unless the app put it off; a
        /// device whose PIN is on takes only that PIN (IncorrectPIN otherwise). The serial-number
        /// request, which the app sends without a PIN, and setting a first PIN pass. NotValid: pass.
        /// </summary>
        private SocketConnectionCMD CheckPIN(SocketConnectionMessage request)
        {
            if (request.CMD == SocketConnectionCMD.RequestSerialNumber)
                return SocketConnectionCMD.NotValid;
            if (m_pin.Length == 0)
            {
                if (request.CMD == SocketConnectionCMD.SETTING_PASSWORD || request.PINInfo?.SetPINLater == true)
                    return SocketConnectionCMD.NotValid;
                return SocketConnectionCMD.NoPIN;
            }
            if (m_pin_enabled && request.PINInfo?.CurrentPIN != m_pin)
                return SocketConnectionCMD.IncorrectPIN;
            return SocketConnectionCMD.NotValid;
        }

        private bool IsPINActive => m_pin_enabled && m_pin.Length > 0;

        private static SocketConnectionMessage Fail()
        {
            return new SocketConnectionMessage() { CMD = SocketConnectionCMD.FAIL };
        }

        private static T Copy<T>(T value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        private void ApplyInstallerSetting(InstallerSettings setting)
        {
            if (setting.UpdateFirmware == true)
            {
                BeginFirmwareUpdate(null);
                setting.UpdateFirmware = false;
            }
            m_installer_setting = setting;
        }

        #region Console

        /// <summary>
        /// Runs one console command and returns what it prints: status, update [VERSION],
        /// pin NNNN, pin off.
        /// </summary>
        public string RunCommand(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return string.Empty;
            lock (m_lock)
            {
                switch (words[0])
                {
                    case "status":
                        return Describe();
                    case "update":
                        bool fails = words.Length > 1 && words[1] == "fail";
                        return BeginFirmwareUpdate(words.Length > 1 && !fails ? words[1] : null, fails)
                            ? $"firmware update to {m_update_version} started ({m_settings.UpdateSeconds} s{(fails ? ", fails" : string.Empty)})"
                            : "a firmware update is running already";
                    case "pin":
                        if (words.Length > 1 && words[1] == "off")
                        {
                            m_pin = string.Empty;
                            m_pin_enabled = false;
                            return "PIN off";
                        }
                        if (words.Length > 1 && words[1].Length == 4 && words[1].All(char.IsDigit))
                        {
                            m_pin = words[1];
                            m_pin_enabled = true;
                            return $"PIN {m_pin} on";
                        }
                        return "usage: pin NNNN | pin off";
                    default:
                        return "commands: status | update [VERSION|fail] | pin NNNN | pin off | quit";
                }
            }
        }

        private string Describe()
        {
            var s = Snapshot();
            var text = new StringBuilder();
            text.AppendLine($"serial {SerialNumber}  firmware {s.Inverter.FirmwareVersion}  update {s.Inverter.updateStatus} {s.Inverter.updatePct}%");
            text.AppendLine($"clock {s.OuijaBoard.WindowsTime:yyyy-MM-dd HH:mm:ss} {m_time_zone}  time synced {m_has_time_synced}");
            text.AppendLine($"PIN {(m_pin.Length == 0 ? "none" : m_pin)} {(IsPINActive ? "on" : "off")}  Wi-Fi joined '{m_joined_wifi}' of {string.Join(", ", m_settings.WiFiNetworks.Keys)}");
            text.AppendLine($"PV {s.PV.P:0} W  battery {s.Battery.P:0} W ({s.Battery.Status}, SoC {s.Battery.SoC:0.0}%)  grid {s.Grid.P:0} W ({s.Grid.Status})");
            text.AppendLine($"load {s.ACLoad.P:0} W  backup {s.BackupLoad.P:0} W  mode {s.Inverter.InverterMode}");
            text.AppendLine("relays " + string.Join(", ", s.Relays.Select(r => $"{r.Name}: {r.Status}")));
            text.AppendLine("IoT " + string.Join(", ", s.IoTDevices.Select(d => $"{d.ID} '{d.Name}': {d.Status} {d.P:0} W")));
            text.AppendLine("tasks " + string.Join(", ", m_tasks.Select(t => $"{t.Key}: {t.Value}")));
            text.Append("files " + string.Join(", ", m_files.Select(f => $"{f.Key} ({f.Value.Length} bytes)")));
            return text.ToString();
        }

        #endregion

        #region Clock and firmware update

        /// <summary>tzutil /s: false for a zone Windows does not know.</summary>
        public bool SetTimeZone(string zone)
        {
            lock (m_lock)
            {
                if (!TimeZoneInfo.TryFindSystemTimeZoneById(zone, out _))
                    return false;
                m_time_zone = zone;
                m_device_configuration.TimeZoneId = zone;
                return true;
            }
        }

        /// <summary>schtasks /Delete: false when there is no such task.</summary>
        public bool DeleteTask(string name)
        {
            lock (m_lock)
            {
                return m_tasks.Remove(name);
            }
        }

        /// <summary>schtasks /Create: the task runs the program.</summary>
        public void CreateTask(string name, string program)
        {
            lock (m_lock)
            {
                // Unlike Task Scheduler, nothing ever runs the program; the task is only recorded
                // under its name.
                m_tasks[name] = program;
            }
        }

        /// <summary>A file copied to the controller, replacing any at its path.</summary>
        public void StoreFile(string path, byte[] data)
        {
            lock (m_lock)
            {
                // The bytes are kept only in memory under a case-insensitive path, and nothing is
                // written to the host's disk.
                m_files[path] = data;
            }
        }

        private void SetClock(DateTime time, string zone)
        {
            DateTime utc = time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : time;
            m_clock_offset = utc - DateTime.UtcNow;
            if (!string.IsNullOrEmpty(zone))
            {
                m_time_zone = zone;
                m_device_configuration.TimeZoneId = zone;
            }
            m_has_time_synced = true;
        }

        private DateTime DeviceLocalTime(DateTime utc_now)
        {
            DateTime utc = DateTime.SpecifyKind(utc_now + m_clock_offset, DateTimeKind.Utc);
            try
            {
                return DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(utc, TimeZoneInfo.FindSystemTimeZoneById(m_time_zone)), DateTimeKind.Unspecified);
            }
            catch (Exception)
            {
                return DateTime.SpecifyKind(utc, DateTimeKind.Unspecified);
            }
        }

        private bool BeginFirmwareUpdate(string version, bool fails = false)
        {
            if (m_update_started != null)
                return false;
            m_update_started = DateTime.UtcNow;
            m_update_version = version ?? m_settings.NewFirmwareVersion;
            m_update_fails = fails;
            return true;
        }

        /// <summary>
        /// An update goes Preparing, Connecting, Updating, Processing, Rebooting (Try1-Try5) with its
        /// percentage, then idle again with the new version. One that fails reports Failed from 40 %
        /// on, then idle again with the old version.
        /// </summary>
        private void UpdateProgress(DateTime now, out SystemStatusEnums.UpdateStatus status, out int percentage)
        {
            status = SystemStatusEnums.UpdateStatus.NotUpdating;
            percentage = 0;
            if (m_update_started == null)
                return;
            double seconds = (now - m_update_started.Value).TotalSeconds;
            double fraction = seconds / Math.Max(1, m_settings.UpdateSeconds);
            if (fraction < 1)
            {
                percentage = (int)(fraction * 100);
                status = m_update_fails && fraction >= 0.4 ? SystemStatusEnums.UpdateStatus.UpdateFailed
                    : fraction < 0.1 ? SystemStatusEnums.UpdateStatus.Try1
                    : fraction < 0.2 ? SystemStatusEnums.UpdateStatus.Try2
                    : fraction < 0.7 ? SystemStatusEnums.UpdateStatus.Try3
                    : fraction < 0.85 ? SystemStatusEnums.UpdateStatus.Try4
                    : SystemStatusEnums.UpdateStatus.Try5;
                return;
            }
            if (!m_update_fails)
                m_firmware_version = m_update_version;
            m_update_started = null;
        }

        #endregion

        #region Status

        /// <summary>
        /// The status now of this device with the electrical and device configuration that another
        /// holds for it (the cloud stand-in keeps the settings of the devices it knows).
        /// </summary>
        public SystemStatus Status(InstallerSettings installer_setting, DeviceConfiguration device_configuration)
        {
            lock (m_lock)
            {
                m_installer_setting = installer_setting;
                m_device_configuration = device_configuration;
                return Snapshot();
            }
        }

        /// <summary>
        /// The status now. Power flows add up: PV + battery discharge + grid import = AC load +
        /// backup load + battery charge + grid export. Battery P is positive when charging, grid P
        /// positive when importing. Day and total energies (kWh) and the battery's charge follow
        /// the flows over time.
        /// </summary>
        private SystemStatus Snapshot()
        {
            DateTime now = DateTime.UtcNow;
            double hours = (now - m_last_tick).TotalHours;
            m_last_tick = now;
            double t = (now - m_started).TotalSeconds;
            DateTime local = DeviceLocalTime(now);
            double hour = local.TimeOfDay.TotalHours;

            UpdateProgress(now, out var update_status, out int update_pct);
            bool updating = update_status != SystemStatusEnums.UpdateStatus.NotUpdating;

            // Sun from 6:00 to 18:00 device time, with passing clouds.
            double sun = Math.Max(0, Math.Sin(Math.PI * (hour - 6) / 12));
            double pv = updating ? 0 : const_pv_peak * sun * (0.8 + 0.2 * Math.Sin(t / 37.0)) * (0.97 + 0.03 * m_random.NextDouble());

            // Home load: base, evening peak, IoT appliances; backup circuit apart.
            var iot_power = new double[m_iot_devices.Count];
            for (int i = 0; i < m_iot_devices.Count; i++)
            {
                var device = m_iot_devices[i];
                bool ac = device.Type == SystemStatusEnums.IoTDeviceType.AC;
                device.Status = ac ? (hour >= 13 && hour < 21 ? SystemStatusEnums.Status.On : SystemStatusEnums.Status.Off) : SystemStatusEnums.Status.On;
                iot_power[i] = device.Status != SystemStatusEnums.Status.On ? 0
                    : ac ? 1150 + 100 * Math.Sin(t / 41.0)
                    : 40 + 460 * (0.5 + 0.5 * Math.Sin(t / 23.0));
            }
            double house = 320 + 180 * (0.5 + 0.5 * Math.Sin(t / 53.0)) + 900 * Math.Max(0, Math.Sin(Math.PI * (hour - 16) / 6)) + 25 * m_random.NextDouble() + iot_power.Sum();
            double backup = (m_installer_setting.BackupOn == true) ? 110 + 40 * (0.5 + 0.5 * Math.Sin(t / 29.0)) : 0;

            // Relays: Auto switches a load on when the PV surplus covers it.
            var relays = new List<RelayStatus>();
            double relay_load = 0;
            for (int i = 0; i < 4; i++)
            {
                bool connected = m_installer_setting.RelayConnections != null && i < m_installer_setting.RelayConnections.Length && m_installer_setting.RelayConnections[i];
                var mode = RelayMode(i);
                bool on = connected && (mode == SystemStatusEnums.RelayWorkingMode.On
                    || (mode == SystemStatusEnums.RelayWorkingMode.Auto && pv - house - backup - relay_load > s_relay_load[i])
                    || (mode == SystemStatusEnums.RelayWorkingMode.Schedule && InSchedule(i, local)));
                if (on)
                {
                    relay_load += s_relay_load[i];
                    m_relay_minutes[i] += hours * 60;
                }
                relays.Add(new RelayStatus()
                {
                    ID = (SystemStatusEnums.RelayID)i,
                    Name = m_installer_setting.RelayNames != null && i < m_installer_setting.RelayNames.Length ? m_installer_setting.RelayNames[i] : $"Relay {i + 1}",
                    Status = !connected ? SystemStatusEnums.Status.Disconnected : on ? SystemStatusEnums.Status.On : SystemStatusEnums.Status.Off,
                    Mode = mode,
                    DayMinutesRun = Math.Round(m_relay_minutes[i], 1)
                });
            }
            double ac_load = house + relay_load;
            double load = ac_load + backup;

            // Battery by inverter mode, within its charge limits.
            var mode_value = InverterMode();
            double min_soc = m_installer_setting.MinimumSoC ?? 10;
            double requested = m_device_configuration.InverterOperation?.PowerInWatts > 0 ? m_device_configuration.InverterOperation.PowerInWatts : const_battery_max_power;
            double battery = 0;
            if (!updating)
            {
                switch (mode_value)
                {
                    case SystemStatusEnums.InverterModeValue.ChargeBattery:
                        battery = m_soc < 100 ? Math.Min(requested, const_battery_max_power) : 0;
                        break;
                    case SystemStatusEnums.InverterModeValue.DischargeBattery:
                        battery = m_soc > min_soc ? -Math.Min(requested, const_battery_max_power) : 0;
                        break;
                    default:
                        double surplus = pv - load;
                        battery = surplus >= 0 ? (m_soc < 100 ? Math.Min(surplus, const_battery_max_power) : 0)
                            : (m_soc > min_soc ? -Math.Min(-surplus, const_battery_max_power) : 0);
                        break;
                }
            }
            double grid = load + battery - pv;
            if (grid < 0 && m_installer_setting.IsLimitExportPower == true && -grid > (m_installer_setting.LimitExportPower ?? 0))
            {
                // Export limit: the inverter curtails PV.
                double limit = m_installer_setting.LimitExportPower ?? 0;
                pv -= -grid - limit;
                grid = -limit;
            }

            m_soc = Math.Max(0, Math.Min(100, m_soc + battery * hours / (const_battery_capacity_ah * const_battery_nominal_v) * 100));
            m_pv_day += pv * hours / 1000; m_pv_total += pv * hours / 1000;
            m_import_day += Math.Max(grid, 0) * hours / 1000; m_import_total += Math.Max(grid, 0) * hours / 1000;
            m_export_day += Math.Max(-grid, 0) * hours / 1000; m_export_total += Math.Max(-grid, 0) * hours / 1000;
            m_charge_day += Math.Max(battery, 0) * hours / 1000; m_discharge_day += Math.Max(-battery, 0) * hours / 1000;
            m_load_day += ac_load * hours / 1000; m_backup_day += backup * hours / 1000;

            double grid_v = 238 + 4 * Math.Sin(t / 61.0);
            double battery_v = 47.5 + 0.085 * m_soc + battery / const_battery_max_power;
            double inverter_p = pv - battery;
            var battery_status = new BatteryStatus()
            {
                V = R(battery_v),
                I = R(battery / battery_v),
                P = R(battery),
                SoC = R(m_soc),
                SOH = 98,
                Capacity = const_battery_capacity_ah,
                DayTotalInputE = R(m_charge_day, 2),
                DayTotalOutputE = R(m_discharge_day, 2),
                Status = battery > 20 ? SystemStatusEnums.BatteryStatusValue.Charging : battery < -20 ? SystemStatusEnums.BatteryStatusValue.Discharging : SystemStatusEnums.BatteryStatusValue.Idle,
                AutoDetect = true,
                BatteryManufacturer = m_installer_setting.BatteryManufacturer?.ToString(),
                BatteryModel = m_installer_setting.BatteryModel?.ToString(),
                BatteryFirmwareVersion = "1.9.2",
                Errors = new List<Error>(),
                Batteries = new List<SeldeNex.Battery>()
                {
                    new SeldeNex.Battery() { V = R(battery_v), I = R(battery / battery_v), P = R(battery), SoC = R(m_soc), SOH = 98, Capacity = const_battery_capacity_ah,
                        Status = battery > 20 ? SystemStatusEnums.BatteryStatusValue.Charging : battery < -20 ? SystemStatusEnums.BatteryStatusValue.Discharging : SystemStatusEnums.BatteryStatusValue.Idle }
                }
            };
            var pv_strings = new List<PV>();
            foreach (double share in m_settings.PVStrings == 1 ? new[] { 1.0 } : new[] { 0.55, 0.45 })
            {
                double p = pv * share;
                double v = p > 1 ? 330 + 60 * sun : 0;
                pv_strings.Add(new PV()
                {
                    V = R(v),
                    I = R(v > 0 ? p / v : 0, 2),
                    P = R(p),
                    Status = p > 1 ? SystemStatusEnums.PVStatusValue.Generating : SystemStatusEnums.PVStatusValue.NotGenerating,
                    DayTotalE = R(m_pv_day * share, 2),
                    AllTimeTotalE = R(m_pv_total * share, 1)
                });
            }

            return new SystemStatus()
            {
                DataVersion = SystemStatusEnums.DataVersion.Version1,
                Generation = SystemStatusEnums.Generation.Gen2,
                Date = now,
                Epoch = new DateTimeOffset(now).ToUnixTimeSeconds(),
                DRED = new DREDStatus() { IsOn = false, DREDCommand = SystemStatusEnums.DREDCommand.INACTIVE, DREDDisplay = string.Empty },
                ACLoad = new ACLoadStatus()
                {
                    V = R(grid_v), I = R(ac_load / grid_v), P = R(ac_load), F = R(50 + 0.03 * Math.Sin(t / 7.0), 2),
                    Status = SystemStatusEnums.Status.On,
                    Phases = new List<Phase>() { new Phase() { V = R(grid_v), I = R(ac_load / grid_v), P = R(ac_load), PowerFactor = 0.98 } },
                    DayTotalE = R(m_load_day, 2)
                },
                BackupLoad = new BackupLoadStatus()
                {
                    V = backup > 0 ? R(grid_v) : 0, I = R(backup / grid_v, 2), P = R(backup), F = R(50 + 0.03 * Math.Sin(t / 7.0), 2),
                    Status = backup > 0 ? SystemStatusEnums.Status.On : SystemStatusEnums.Status.Off,
                    DayTotalE = R(m_backup_day, 2)
                },
                Grid = new GridStatus()
                {
                    V = R(grid_v), I = R(grid / grid_v), P = R(grid), F = R(50 + 0.03 * Math.Sin(t / 7.0), 2), PowerFactor = 0.99,
                    Status = grid > 20 ? SystemStatusEnums.GridStatusValue.Import : grid < -20 ? SystemStatusEnums.GridStatusValue.Export : SystemStatusEnums.GridStatusValue.Idle,
                    DayTotalImportE = R(m_import_day, 2), AllTimeTotalImportE = R(m_import_total, 1),
                    DayTotalExportE = R(m_export_day, 2), AllTimeTotalExportE = R(m_export_total, 1),
                    Phases = new List<Phase>() { new Phase() { V = R(grid_v), I = R(grid / grid_v), P = R(grid), PowerFactor = 0.99 } }
                },
                Inverter = new InverterStatus()
                {
                    InverterSN = SerialNumber,
                    FirmwareVersion = m_firmware_version,
                    ModelName = "Hybrid 5kW",
                    InverterMode = mode_value,
                    RequestedInverterMode = mode_value,
                    InverterP = R(inverter_p),
                    ImportPower = R(Math.Max(grid, 0)),
                    ExportPower = R(Math.Max(-grid, 0)),
                    EnergyGeneratedToday = R(m_pv_day, 2),
                    EnergyGeneratedTotal = R(m_pv_total, 1),
                    Temperature = R(31 + Math.Abs(inverter_p) / 1000 * 2.5),
                    Errors = new List<Error>(),
                    updateStatus = update_status,
                    updatePct = update_pct,
                    InverterTime = local,
                    BatteryMeasurements = (BatteryStatus)battery_status.Clone()
                },
                PV = new PVStatus() { PVs = pv_strings },
                BatteryCabinet = new BatteryCabinetStatus() { Temperature = R(24 + Math.Abs(battery) / 1000), FanState = Math.Abs(battery) > 3000 ? SystemStatusEnums.Status.On : SystemStatusEnums.Status.Off },
                Battery = battery_status,
                ConnectionStatus = new ConnectionStatus()
                {
                    IsWIFIAccessable = m_joined_wifi.Length > 0,
                    IsIOTHubAccessable = m_installer_setting.IoTConnectionSetup == true && m_joined_wifi.Length > 0,
                    IsLANAccessable = m_joined_wifi.Length > 0,
                    LANConnectionType = SystemStatusEnums.ExternalConnectionType.WIFI,
                    LANConnectionName = m_joined_wifi
                },
                Relays = relays,
                OuijaBoard = new OuijaBoard()
                {
                    BMSComms = true, BatteryCabinetComms = true, CTComms = true, InverterComms = !updating, RelayComms = true,
                    HardwareVersion = SystemStatusEnums.OuijaBoardHardware.V4_9,
                    SoftwareVersion = "ROSS v1, 6, 2",
                    SN = "OB" + SerialNumber.Substring(Math.Min(2, SerialNumber.Length)),
                    WindowsTime = local,
                    TimeZone = m_time_zone,
                    HasTimeSynced = m_has_time_synced
                },
                IoTDevices = m_iot_devices.Select((d, i) => new IoTDevice()
                {
                    ID = d.ID, Model = d.Model, Name = d.Name, Type = d.Type, Status = d.Status,
                    V = R(grid_v), I = R(iot_power[i] / grid_v, 2), P = R(iot_power[i]), PowerFactor = d.Type == SystemStatusEnums.IoTDeviceType.AC ? 0.9 : 0.97
                }).ToList(),
                SystemStatusErrors = new List<Error>()
            };
        }

        private SystemStatusEnums.InverterModeValue InverterMode()
        {
            string mode = m_device_configuration.InverterOperation?.Mode?.Replace(" ", string.Empty);
            return Enum.TryParse(mode, true, out SystemStatusEnums.InverterModeValue value) && value != SystemStatusEnums.InverterModeValue.NoMode
                ? value : SystemStatusEnums.InverterModeValue.Auto;
        }

        private SystemStatusEnums.RelayWorkingMode RelayMode(int relay)
        {
            var load = m_device_configuration.DispatchableLoads?.FirstOrDefault(l => l.ID == ((SystemStatusEnums.RelayID)relay).ToString());
            return Enum.TryParse(load?.Type, true, out SystemStatusEnums.RelayWorkingMode mode) ? mode : SystemStatusEnums.RelayWorkingMode.Auto;
        }

        private bool InSchedule(int relay, DateTime local)
        {
            var load = m_device_configuration.DispatchableLoads?.FirstOrDefault(l => l.ID == ((SystemStatusEnums.RelayID)relay).ToString());
            foreach (var schedule in load?.ManualSchedules ?? new List<DispatchableLoadSchedule>())
            {
                if (DateTime.TryParseExact(schedule.StartTime, "hh:mmtt", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime start)
                    && DateTime.TryParseExact(schedule.EndTime, "hh:mmtt", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime end)
                    && local.TimeOfDay >= start.TimeOfDay && local.TimeOfDay < end.TimeOfDay)
                    return true;
            }
            return false;
        }

        private static double R(double value, int digits = 1)
        {
            return Math.Round(value, digits);
        }

        #endregion
    }
}
