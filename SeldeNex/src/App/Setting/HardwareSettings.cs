/*
 * Keeps installer hardware settings as one shared instance, built as a copy of an
 * InstallerSettings object whose relay names are first replaced from the live system status.
 * Callers must run SetSingletonInstance before reading Instance. The JsonIgnore properties are
 * never written to JSON. Each one maps a single user-facing value onto the stored data. Charge and
 * discharge values go to the auto or custom settings, depending on whether the battery
 * manufacturer is Custom and whether a BMS was detected. Float values can only be written while
 * the manufacturer is Custom or float settings are enabled. SerializeToJson stamps the time and
 * returns compact JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SeldeNex.App.Status;
using SeldeNex.Enums;
using System;
using System.Collections.Generic;

namespace SeldeNex.App.Setting
{
    public class HardwareSettings: InstallerSettings
    {
        /// <summary>
        /// Number of relay slots that the parameterless constructor creates. The copy constructor
        /// sizes its arrays from the source object instead.
        /// </summary>
        private const int const_relay_count = 4;
        private static HardwareSettings _instance;
        public static HardwareSettings Instance
        {
            get
            {
                // Stays null until SetSingletonInstance succeeds.
                return _instance;
            }
        }

        /// <summary>
        /// Changes the caller's installer_setting by overwriting its RelayNames with the status
        /// relay names, in the same order. The copy constructor then sizes the names array from
        /// status.Relays.Count, while RelayConnections keeps its own length, so the two arrays can
        /// differ in length. If any step throws, the error is logged and a generic exception is
        /// raised, and the previous _instance is left in place.
        /// </summary>
        public static void SetSingletonInstance(InstallerSettings installer_setting, SystemStatus status)
        {
            try
            {
                string[] array = new string[status.Relays.Count];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = status.Relays[i].Name;
                }
                installer_setting.RelayNames = array;
                _instance = new HardwareSettings(installer_setting);
            }
            catch (Exception e)
            {
                LowLevelExceptionHandler.HandleException(e, "SetSingletonInstance", "HardwareSettings", "Setting");
                throw new Exception("invalid installer setting object!");
            }
        }

        public static HardwareSettings GetFirmwareUpdateInstallerSetting()
        {
            // Returns a new instance with default values. The shared Instance is not touched.
            return new HardwareSettings() { UpdateFirmware = true };
        }
        
        [JsonIgnore]
        public string LegacyBatteryType
        {
            get
            {
                return BatteryType.ToString();
            }
            set
            {
                BattType res = BattType.None;
                // When the parse fails, TryParse writes the enum's default (zero) value into res,
                // which replaces the initial None. The return value is ignored, so bad text never
                // throws.
                Enum.TryParse(value, out res);
                BatteryType = res;
            }
        }
        
        [JsonIgnore]
        public string BatteryFan
        {
            get
            {
                return fanMode.ToString();
            }
            set
            {
                FanMode res = FanMode.Auto;
                // As with LegacyBatteryType, a string that does not parse leaves fanMode at the
                // enum's zero value, not at Auto.
                Enum.TryParse(value, out res);
                fanMode = res;
            }
        }
        
        [JsonIgnore]
        public double ChargeMaxVoltage
        {
            get
            {
                // With a Custom manufacturer, or with no BMS, the custom voltage is used. Only a
                // detected BMS switches the value to the auto voltage. A null voltage reads as 0.
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom)
                    return BatteryChargeSettingsCustom.Voltage.GetValueOrDefault();
                else
                {
                    if (BMSDetected.Value)
                        return BatteryChargeSettingsAuto.Voltage.GetValueOrDefault();
                    else
                        return BatteryChargeSettingsCustom.Voltage.GetValueOrDefault();
                }
            }
            set
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom)
                    BatteryChargeSettingsCustom.Voltage = value;
                else
                {
                    // While a BMS is detected on a non-custom battery, the auto voltage cannot be
                    // written here, so the assignment is silently dropped.
                    if (!BMSDetected.Value)
                        BatteryChargeSettingsCustom.Voltage = value;
                }
            }
        }
        
        [JsonIgnore]
        public double ChargeMaxCurrent
        {
            get
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom)
                    return BatteryChargeSettingsCustom.Current ?? 0;
                else
                {
                    // The override is used only when it is nonzero and not above the BMS current.
                    // For example, with an auto current of 50: an override of 30 gives 30, an
                    // override of 60 gives 50, and an override of 0 gives 50. When the auto
                    // current is null, the lifted > comparison is false, so any nonzero override
                    // is returned.
                    if (BMSDetected.Value)
                        return (ChargeCurrentOverride.Value != 0 && !(ChargeCurrentOverride > BatteryChargeSettingsAuto.Current)) ? ChargeCurrentOverride.Value : (BatteryChargeSettingsAuto.Current ?? 0);
                    else
                        return BatteryChargeSettingsCustom.Current ?? 0;
                }
            }
            set
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom)
                    BatteryChargeSettingsCustom.Current = value;
                else
                {
                    // With a BMS present, writes go to the override and the auto current is left
                    // unchanged. The getter still caps the override at the auto current.
                    if (BMSDetected.Value)
                        ChargeCurrentOverride = value;
                    else
                        BatteryChargeSettingsCustom.Current = value;
                }
            }
        }
        [JsonIgnore]
        public double FloatVoltage
        {
            get { return SetBatteryFloat.Voltage ?? 0; }
            set
            {
                // The getter always returns the stored value, but writes are ignored unless the
                // manufacturer is Custom or FloatSettingsEnable is true.
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom || FloatSettingsEnable.Value)
                {
                    SetBatteryFloat.Voltage = value;
                }
            }
        }

        [JsonIgnore]
        public double FloatCurrent
        {
            get { return SetBatteryFloat.Current ?? 0; }
            set
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom || FloatSettingsEnable.Value)
                {
                    SetBatteryFloat.Current = value;
                }
            }
        }

        [JsonIgnore]
        public int FloatTime
        {
            get { return SetBatteryFloat.Time ?? 0; }
            set
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom || FloatSettingsEnable.Value)
                {
                    SetBatteryFloat.Time = value;
                }
            }
        }
        
        [JsonIgnore]
        public double DischargeMinVoltage
        {
            get
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom)
                    return BatteryDischargeSettingsCustom.Voltage.GetValueOrDefault();
                else
                {
                    // Follows the same auto/custom choice as ChargeMaxVoltage.
                    if (BMSDetected.Value)
                        return BatteryDischargeSettingsAuto.Voltage.GetValueOrDefault();
                    else
                        return BatteryDischargeSettingsCustom.Voltage.GetValueOrDefault();
                }
            }
            set
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom)
                    BatteryDischargeSettingsCustom.Voltage = value;
                else
                {
                    // With a detected BMS on a non-custom battery the write is dropped, and the
                    // auto minimum voltage stays in force.
                    if (!BMSDetected.Value)
                        BatteryDischargeSettingsCustom.Voltage = value;
                }
            }
        }

        
        [JsonIgnore]
        public double DischargeMaxCurrent
        {
            get
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom)
                    return BatteryDischargeSettingsCustom.Current ?? 0;
                else
                {
                    // Follows the same rule as ChargeMaxCurrent: a nonzero override that is not
                    // above the auto discharge current wins, and otherwise the auto current is
                    // used (0 if null).
                    if (BMSDetected.Value)
                        return (DischargeCurrentOverride.Value != 0 && !(DischargeCurrentOverride > BatteryDischargeSettingsAuto.Current)) ? DischargeCurrentOverride.Value : (BatteryDischargeSettingsAuto.Current ?? 0);
                    else
                        return BatteryDischargeSettingsCustom.Current ?? 0;
                }
            }
            set
            {
                if (BatteryManufacturer == SeldeNex.BatteryManufacturer.Custom)
                    BatteryDischargeSettingsCustom.Current = value;
                else
                {
                    if (BMSDetected.Value)
                        DischargeCurrentOverride = value;
                    else
                        BatteryDischargeSettingsCustom.Current = value;
                }
            }
        }

        

        
        [JsonIgnore]
        public int DischargeDepth
        {
            get
            {
                // Another name for MinimumSoC: reads and writes go straight through to it.
                return MinimumSoC.Value;
            }
            set
            {
                MinimumSoC = value;
            }
        }
        [JsonIgnore]
        public int LimitExportPowerValue 
        {
            get
            {
                // A value the user has set takes precedence over LimitExportPower. The property is
                // read-only.
                if (LimitExportPowerUserValue.HasValue)
                {
                    return LimitExportPowerUserValue.Value;
                }
                else
                {
                    return LimitExportPower.Value;
                }
            }
        }

        private HardwareSettings()
        {
            SafetyCountry = SystemStatusEnums.Country.Australia;
            SetTime = DateTime.Now;
            // Assigned through the string wrappers, so each first list entry is parsed into its
            // enum with the TryParse fallback described above.
            BatteryFan = ListDataGenerator.Instance.GetBatteryFanSettingList()[0];
            LegacyBatteryType = ListDataGenerator.Instance.GetBatteryTypeList()[0];
            // Removes the " Ah" suffix before parsing, so an entry of "100 Ah" becomes 100. Any
            // other leftover text makes int.Parse throw.
            BatteryCapacity = int.Parse(ListDataGenerator.Instance.GetBatteryCapacityList()[0].Replace(" Ah", ""));
            BatteryDischargeSettingsAuto = new BattChargeSettings();
            BatteryDischargeSettingsCustom = new BattChargeSettings();
            BatteryChargeSettingsAuto = new BattChargeSettings();
            BatteryChargeSettingsCustom = new BattChargeSettings();
            SetBatteryFloat = new BattFloatSettings();
            LimitExportPower = 0;
            ShadowScan = false;
            OffGridCharge = false;
            PowerFactor = 0;
            DredSubscribed = false;
            // Creates four relays, all disconnected and with empty names.
            RelayConnections = new bool[const_relay_count];
            RelayNames = new string[const_relay_count];
            for (int i = 0; i < RelayConnections.Length; i++)
            {
                RelayConnections[i] = false;
                RelayNames[i] = string.Empty;
            }
            IoTConnectionSetup = true;
            EnableMobileNetwork = false;
            MobileNetworkProviderProfile = string.Empty;
        }

        private HardwareSettings(InstallerSettings setting)
        {
            // Records the build time in UTC. SetTime is not copied and keeps its default until
            // SerializeToJson sets it.
            DateTimeUpdated = DateTime.UtcNow;
            IsLimitExportPower = setting.IsLimitExportPower;
            LimitExportPower = setting.LimitExportPower;
            LimitExportPowerUserValue = setting.LimitExportPowerUserValue;
            ShadowScan = setting.ShadowScan;
            SafetyCountry = setting.SafetyCountry;
            OffGridCharge = setting.OffGridCharge;
            BatteryType = setting.BatteryType;
            BatteryManufacturer = setting.BatteryManufacturer;
            BatteryModel = setting.BatteryModel;
            BatteryChargeSettingsAuto = setting.BatteryChargeSettingsAuto;
            BatteryDischargeSettingsAuto = setting.BatteryDischargeSettingsAuto;
            BatteryChargeSettingsCustom = setting.BatteryChargeSettingsCustom;
            BatteryDischargeSettingsCustom = setting.BatteryDischargeSettingsCustom;
            ChargeCurrentOverride = setting.ChargeCurrentOverride;
            DischargeCurrentOverride = setting.DischargeCurrentOverride;
            RetrofitMode = setting.RetrofitMode;
            PowerFactor = setting.PowerFactor;
            FloatSettingsEnable = setting.FloatSettingsEnable;
            SetBatteryFloat = setting.SetBatteryFloat;
            MinimumSoCOffGrid = setting.MinimumSoCOffGrid;
            DredSubscribed = setting.DredSubscribed;
            BatteryCapacity = setting.BatteryCapacity;
            BatteryType = setting.BatteryType;
            IoTConnectionSetup = setting.IoTConnectionSetup;
            BackupOn = setting.BackupOn;
            EnableMobileNetwork = setting.EnableMobileNetwork;
            MobileNetworkProviderProfile = setting.MobileNetworkProviderProfile;
            fanMode = setting.fanMode;
            BMSDetected = setting.BMSDetected;
            MinimumSoC = setting.MinimumSoC;
            // The relay arrays are newly allocated and filled element by element, so changes to
            // this instance's arrays do not reach the source object's arrays.
            RelayConnections = new bool[setting.RelayConnections.Length];
            RelayNames = new string[setting.RelayNames.Length];
            UpdateFirmware = setting.UpdateFirmware;
            for (int i = 0; i < RelayConnections.Length; i++)
            {
                RelayConnections[i] = setting.RelayConnections[i];
            }
            for (int i = 0; i < RelayNames.Length; i++)
            {
                RelayNames[i] = setting.RelayNames[i];
            }
        }

        public string SerializeToJson()
        {
            try
            {
                // Every call changes SetTime to the current local time, so two serializations of
                // unchanged settings can differ.
                SetTime = DateTime.Now;
                // Output is compact, with every DateTime written as "yyyy-MM-dd HH:mm:ss" and no
                // time zone.
                return JsonConvert.SerializeObject(this, Formatting.None, new IsoDateTimeConverter{DateTimeFormat = "yyyy-MM-dd HH:mm:ss"});
            }
            catch (Exception ex)
            {
                LowLevelExceptionHandler.HandleException(ex, "SerializeToJson", "HardwareSettings", "Setting");
            }
            // If serialization fails, the error is logged and an empty JSON object is returned
            // instead of throwing.
            return "{}";
        }
    }
}
