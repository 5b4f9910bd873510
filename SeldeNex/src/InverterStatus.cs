/*
 * Holds a snapshot of an inverter's readings and settings, together with the IoT appliance and
 * error records used alongside it. Nearly every property is a plain auto-property tagged with a
 * SystemStatus attribute and a Display attribute. SystemStatus gives its log level, role and
 * visibility, and for some properties a value range and units. Display gives a name and
 * description. The attributes hold only metadata, and the classes add no validation of their own.
 * Nullable numeric types let a reading be absent rather than zero. InverterStatus is the only type
 * here with behaviour: Clone copies a snapshot so that its error list and battery sub-object can
 * be changed without touching the original.
 */
using Newtonsoft.Json;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SeldeNex
{
    /// <summary>
    /// A mutable bag of readings with no checks in its setters, so values outside a declared
    /// MinValue or MaxValue are stored exactly as given.
    /// </summary>
    public class InverterStatus : ICloneable
    {
        #region Inverter items

        /// <summary>
        /// Pairs with DayMaxInputPEpoch below, and DayMaxOutputP pairs the same way with
        /// DayMaxOutputPEpoch. Each half is a separate nullable property, so nothing here keeps a
        /// maximum and its epoch in step, and one can be set while the other stays null.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Maximum Input Power", Description = "The max input power this day")]
        public double? DayMaxInputP { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Max Input Power Epoch", Description = "Epoch of max input power")]
        public long? DayMaxInputPEpoch { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Maximum Output Power", Description = "The max output power this day")]
        public double? DayMaxOutputP { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Max Output Power PEpoch", Description = "Epoch of max output power")]
        public long? DayMaxOutputPEpoch { get; set; }

        /// <summary>
        /// May be null as well as empty. Clone gives the copy its own list but shares the Error
        /// objects inside it.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Errors and Warnings", Description = "Errors and warnings reported by the inverter")]
        public List<Error> Errors { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as the enum's zero member. It is the only property
        /// in this class declared with Visibilities.NONE.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.NONE, Units = "")]
        [Display(Name = "Internal work mode", Description = "The internal work mode of the inverter")]
        public SystemStatusEnums.ESWorkModeValue ESWorkMode { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Firmware version", Description = "The inverter's current firmware")]
        public string FirmwareVersion { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Serial Number", Description = "The Serial number of the inverter")]
        public string InverterSN { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "GFCI Fault Level", Description = "The most recent GFCI fault level")]
        public double? GFCIFaultLevel { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "GFCI Fault Level Epoch", Description = "The epoch when the GFCI fault occurred")]
        public long? GFCIFaultEpoch { get; set; }

        /// <summary>
        /// Not nullable, so it always holds some mode, the enum's zero member when never assigned.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Inverter Mode", Description = "The current mode that the inverter is in")]
        public SystemStatusEnums.InverterModeValue InverterMode { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Inverter Mode Power", Description = "The target power for the current inverter mode")]
        public double? InverterModePower { get; set; }

        /// <summary>
        /// Nullable, unlike InverterMode, so "no request made" can be told apart from a request for
        /// the enum's default mode.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE)]
        [Display(Name = "Requested Inverter Mode", Description = "The current mode that the user requested, may not match inverter mode if system needs to change mode to meet request parameters")]
        public SystemStatusEnums.InverterModeValue? RequestedInverterMode { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "watts")]
        [Display(Name = "Requested Inverter Mode power", Description = "The target power that the user requested for their inverter mode")]
        public double? RequestedInverterModePower { get; set; }

        /// <summary>
        /// The default of 100 named in the description is not applied here; the property stays null
        /// until something assigns it. No range or units are declared.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE)]
        [Display(Name = "Requested Inverter Mode Charge Limit", Description = "The battery charge target that the user requested for their inverter mode (default 100 for charge, lower limit for discharge)")]
        public double? RequestedInverterSoCLimit { get; set; }


        /// <summary>
        /// ImportPower, ExportPower and InverterP below all carry the same 0 to 5000 W range
        /// metadata as InverterModePower.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Import Inverter Mode Power", Description = "The power being imported. Includes Battery and Solar input. If negative, the battery is charging from the grid.")]
        public double? ImportPower { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Export Inverter Mode Power", Description = "The power being exported. Includes Battery and Solar input. If negative, the battery is charging from the grid.")]
        public double? ExportPower { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Inverter Mode Power", Description = "The power being inverted. Includes Battery and Solar input. If negative, the battery is charging from the grid.")]
        public double? InverterP { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Model Name", Description = "The inverter model")]
        public string ModelName { get; set; }

        /// <summary>
        /// Energy totals are declared in kWh, while the instantaneous power fields use W.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "kWh")]
        [Display(Name = "Daily total energy produced", Description = "Total energy produced so far this day")]
        public double? EnergyGeneratedToday { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "kWh")]
        [Display(Name = "All time total energy produced", Description = "Total energy generated from solar since system install")]
        public double? EnergyGeneratedTotal { get; set; }

        /// <summary>
        /// Temperature and TmpFaultLevel are the only properties in this class with a negative
        /// MinValue, declaring -10 to 80.
        /// </summary>
        [SystemStatus(MinValue = -10, MaxValue = 80, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "Degrees")]
        [Display(Name = "Temperature", Description = "The temperature of the inverter")]
        public double? Temperature { get; set; }

        [SystemStatus(MinValue = -10, MaxValue = 80, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "Degrees")]
        [Display(Name = "Temperature Fault Level", Description = "The level of the last temperature fault")]
        public double? TmpFaultLevel { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Temperature Fault Epoch", Description = "The time when a temperature fault was recorded")]
        public long? TmpFaultEpoch { get; set; }

        /// <summary>
        /// The lower-case name is used as written, so Json.NET's default naming emits
        /// "updateStatus" as the JSON key.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Update Status", Description = "Update status")]
        public SystemStatusEnums.UpdateStatus updateStatus { get; set; }

        /// <summary>
        /// Nullable, so "no progress reported" differs from 0; no range is declared for the
        /// percentage.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "%")]
        [Display(Name = "Update Percentage", Description = "Update Percentage")]
        public int? updatePct { get; set; }

        /// <summary>
        /// Unlike the other readings, these four averages are non-nullable doubles, so an unset
        /// average reads as 0. Only a MinValue is declared for them, with no MaxValue.
        /// </summary>
        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Import Life Time Average", Description = "Import Life Time Average")]
        public double ImportLifeTimeAverage { get; set; }

        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Import Five Min Average", Description = "Import Five Min Average")]
        public double ImportFiveMinAverage { get; set; }

        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Export Life Time Average", Description = "Export Life Time Average")]
        public double ExportLifeTimeAverage { get; set; }

        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Export Five Min Average", Description = "Export Five Min Average")]
        public double ExportFiveMinAverage { get; set; }

        /// <summary>
        /// Nullable, so a missing clock reading stays null instead of DateTime.MinValue.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Inverter Time", Description = "Inverter's current time")]
        public DateTime? InverterTime { get; set; }

        #endregion Inverter items

        #region new item

        /// <summary>
        /// The explicit JsonProperty makes Json.NET include this property even when a serializer
        /// runs in opt-in member mode.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Battery Measurements", Description = "Inverter's independent measurements of the battery system")]
        [JsonProperty]
        public BatteryStatus BatteryMeasurements { get; set; }

        #endregion new item

        #region Clone

        /// <summary>
        /// Returns object, so callers cast the result back to InverterStatus. The copy is
        /// independent at the level of the Errors list and the BatteryMeasurements reference, not
        /// at the level of each Error.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field shallowly. Numbers, nullables, enums and DateTime
            // values are duplicated, and string references are shared, which is harmless because
            // strings are immutable.
            var new_obj = (InverterStatus)MemberwiseClone();
            // ToList builds a new list holding the same Error instances. Adding to or removing
            // from either list does not affect the other, but editing an Error is seen through
            // both. A null Errors stays null.
            new_obj.Errors = Errors?.ToList();

            // Ticks and Kind carry over, so a Utc or Local time keeps its Kind in the clone.
            if (InverterTime != null)
                new_obj.InverterTime = new DateTime(InverterTime.Value.Ticks, InverterTime.Value.Kind);

            // The null-conditional call leaves a null BatteryMeasurements null, since casting null
            // to BatteryStatus yields null. How deep the copy goes is up to BatteryStatus.Clone.
            new_obj.BatteryMeasurements = (BatteryStatus)BatteryMeasurements?.Clone();

            return new_obj;
        }

        #endregion Clone
    }

    /// <summary>
    /// This is a IOT device
    /// </summary>
    public class IoTDevice
    {
        /// <summary>
        /// A plain record for one IoT appliance with no Clone. Unlike the inverter fields, none of
        /// its SystemStatus attributes sets Units.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "ID", Description = "Appliance ID")]
        public string ID { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Model", Description = "The model of the IoT appliance")]
        public string Model { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE)]
        [Display(Name = "Name", Description = "The name given to the IoT appliance")]
        public string Name { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Type", Description = "The type of IoT appliance")]
        public SystemStatusEnums.IoTDeviceType Type { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE)]
        [Display(Name = "Status", Description = "Status of the appliance")]
        public SystemStatusEnums.Status Status { get; set; }

        /// <summary>
        /// V, I, P and PowerFactor are nullable readings with declared ranges of 0 to 300, 0 to 50,
        /// 0 to 20000, and -1 to 1 respectively.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 300, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Voltage", Description = "The voltage at the appliance")]
        public double? V { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 50, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Current", Description = "The current used by the appliance")]
        public double? I { get; set; }

        [SystemStatus(MinValue = 0, MaxValue = 20000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE)]
        [Display(Name = "Power", Description = "The power used by the appliance")]
        public double? P { get; set; }

        [SystemStatus(MinValue = -1, MaxValue = 1, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Power Factor", Description = "The power factor at the appliance")]
        public double? PowerFactor { get; set; }
    }

    /// <summary>
    /// Only Description carries SystemStatus and Display metadata; Type and ErrorCode are plain
    /// properties.
    /// </summary>
    public class Error
    {
        public SystemStatusEnums.SystemStatusError Type { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Battery Error", Description = "Battery Error Status")]
        public string Description { get; set; }

        /// <summary>
        /// Nullable, so an error without a code is distinguishable from code 0.
        /// </summary>
        public uint? ErrorCode { get; set; }
    }
}
