/*
 * Gathers the battery system's readings: voltage, current, power, charge and health, daily energy
 * totals and peaks, a status value, identity strings, a list of errors and a list of per-battery
 * Battery records. Each reading repeats the SystemStatus and Display annotation pair used on
 * Battery, but P, SoC and Status are marked SIMPLE rather than DETAILED. Clone is the only
 * behaviour: the copy gets its own Errors and Batteries lists, so adding or removing entries on
 * one object leaves the other object's lists unchanged.
 */
using SeldeNex.Enums;
using SeldeNex.Utils;

using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeNex
{
	/// <summary>
	/// Implementing ICloneable means Clone returns object, so callers must cast the result back to
	/// BatteryStatus.
	/// </summary>
	public class BatteryStatus : ICloneable
	{
		/// <summary>
		/// The description places this measurement at the inverter, which separates it from the V
		/// reported by each entry in Batteries.
		/// </summary>
		[CustomAttributes.SystemStatus(MinValue = 35, MaxValue = 65, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "V")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Voltage",
			Description = "Battery voltage (measured at the inverter)")]
		public double? V { get; set; }

		[CustomAttributes.SystemStatus(MinValue = -150, MaxValue = 150, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "A")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Current",
			Description = "Battery current (measured at the inverter)")]
		public double? I { get; set; }

		/// <summary>
		/// A positive value means charging, as on Battery.P. This field is SIMPLE here, whereas
		/// Battery.P is DETAILED.
		/// </summary>
		[CustomAttributes.SystemStatus(MinValue = -10000, MaxValue = 10000, LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.SIMPLE, Units = "W")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Power",
			Description = "Power flow in or out of the battery (positive is charging)")]
		public double? P { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 100, LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.SIMPLE, Units = "%")]
		[System.ComponentModel.DataAnnotations.Display(Name = "State of charge",
			Description = "100% indicates a full battery")]
		public double? SoC { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 100, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "")]
		[System.ComponentModel.DataAnnotations.Display(Name = "State of health",
			Description = "100% indicates a new battery")]
		public double? SOH { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "Ah")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Capacity",
			Description = "Total capacity of the battery")]
		public double? Capacity { get; set; }

		[CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "kWh")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Day Total  Charging",
			Description = "Total energy input into the battery this day")]
		public double? DayTotalInputE { get; set; }

		[CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "kWh")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Day Total  Discharging",
			Description = "Total energy output from the battery this day")]
		public double? DayTotalOutputE { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "W")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Daily maximum input power",
			Description = "Maximum input power so far this day")]
		public double? DayMaxInputP { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = CustomAttributes.LogLevels.LEVEL3, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Time of maximum input power",
			Description = "The time when the maximum input power was recorded")]
		public long? DayMaxInputPEpoch { get; set; }

		[CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "W")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Daily maximum output power",
			Description = "Maximum output power so far this day")]
		public double? DayMaxOutputP { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = CustomAttributes.LogLevels.LEVEL3, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Time of maximum output power",
			Description = "The time when the maximum output power was recorded")]
		public long? DayMaxOutputPEpoch { get; set; }

		[CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.SIMPLE, Units = "")]
		[System.ComponentModel.DataAnnotations.Display(Name = "Status of the Battery", Description = "What mode the Battery is currently in.")]
		public SystemStatusEnums.BatteryStatusValue Status { get; set; }

        /// <summary>
        /// As a nullable bool it has three states: true, false, or null while nothing has been set.
        /// </summary>
        [CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Auto Detect", Description = "It shows if the system is able to auto detect battery information")]
        public bool? AutoDetect { get; set; }

        /// <summary>
        /// The three identity strings have no initializer and stay null until assigned.
        /// </summary>
        [CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Battery Manufacturer", Description = "Battery manufacturer")]
        public string BatteryManufacturer { get; set; }

        [CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Battery Model", Description = "Battery model")]
        public string BatteryModel { get; set; }

        [CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Battery Firmware Version", Description = "Battery Firmware Version")]
        public string BatteryFirmwareVersion { get; set; }

        /// <summary>
        /// Errors and Batteries have no initializer, so both are null on a new BatteryStatus until
        /// a caller assigns them.
        /// </summary>
        public List<Error> Errors { get; set; }

		/// <summary>
		/// Holds one Battery record per battery. These records carry their own V, I, P and status,
		/// separate from the values on this object.
		/// </summary>
		public List<Battery> Batteries { get; set; }

		public object Clone()
		{
            // MemberwiseClone copies every field as it stands. The numbers, bool and enum are
            // duplicated, while the strings and both lists start out as shared references. Strings
            // are immutable, so a shared string cannot be altered through the copy, but the lists
            // are replaced next.
            BatteryStatus batteryStatus = (BatteryStatus)this.MemberwiseClone();
			// ToList builds a new list holding the same elements, so Add or Remove on the copy's
			// list does not reach the original. The elements themselves are not cloned, and the ?.
			// leaves a null list null instead of throwing.
			batteryStatus.Errors = Errors?.ToList();
			// Battery is a class, so both objects still point to the same Battery instances.
			// Setting SoC on an entry is visible through both lists, while adding or removing an
			// entry affects only one.
			batteryStatus.Batteries = Batteries?.ToList();
			return batteryStatus;
		}
	}
}
