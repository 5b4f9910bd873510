/*
 * Describes one battery's readings as nullable properties. Each property carries a SystemStatus
 * attribute giving its log level, role, visibility and units, and for most of them a numeric
 * range. Each also has a Display name and description. The type has no logic of its own:
 * BatteryStatus holds instances of it in its Batteries list, and when BatteryStatus is cloned the
 * copy points to the same Battery objects.
 */
using SeldeNex.Enums;

using System.ComponentModel.DataAnnotations;

namespace SeldeNex
{
	/// <summary>
	/// The auto-implemented setters never check a value against the attribute's MinValue and
	/// MaxValue, so a reading outside that range is still stored as given.
	/// </summary>
	public class Battery
	{
		[CustomAttributes.SystemStatus(MinValue = 35, MaxValue = 65, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "V")]
		[Display(Name = "Voltage",
			Description = "Battery voltage")]
		public double? V { get; set; }

		/// <summary>
		/// The range is symmetric about zero, so a negative current is as valid as a positive one.
		/// </summary>
		[CustomAttributes.SystemStatus(MinValue = -150, MaxValue = 150, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "A")]
		[Display(Name = "Current",
			Description = "Battery current")]
		public double? I { get; set; }

		/// <summary>
		/// According to the description, a positive value means charging, so a discharging battery
		/// reports a negative power, for example -2500 W while it supplies a load.
		/// </summary>
		[CustomAttributes.SystemStatus(MinValue = -10000, MaxValue = 10000, LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "W")]
		[Display(Name = "Power",
			Description = "Power flow in or out of the battery (positive is charging)")]
		public double? P { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 100, LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "%")]
		[Display(Name = "State of charge",
			Description = "100% indicates a full battery")]
		public double? SoC { get; set; }

		/// <summary>
		/// Like SoC this is a percentage from 0 to 100, but it is logged at LEVEL2 rather than
		/// LEVEL1.
		/// </summary>
		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 100, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "%")]
		[Display(Name = "State of health",
			Description = "100% indicates a new battery")]
		public double? SOH { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "Ah")]
		[Display(Name = "Capacity",
			Description = "Total capacity of the battery")]
		public double? Capacity { get; set; }

		/// <summary>
		/// Visibility NONE with role SYSTEM_ADMIN, which every day-total and day-maximum field
		/// below shares, sets these fields apart from the USER, DETAILED readings above. This one
		/// also declares no MinValue or MaxValue.
		/// </summary>
		[CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "kWh")]
		[Display(Name = "Day Total  Charging",
			Description = "Total energy input into the battery this day")]
		public double? DayTotalInputE { get; set; }

		[CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "kWh")]
		[Display(Name = "Day Total  Discharging",
			Description = "Total energy output from the battery this day")]
		public double? DayTotalOutputE { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "W")]
		[Display(Name = "Daily maximum input power",
			Description = "Maximum input power so far this day")]
		public double? DayMaxInputP { get; set; }

		/// <summary>
		/// A point in time is stored as a long with empty units rather than as a measured quantity,
		/// and it is logged at LEVEL3.
		/// </summary>
		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = CustomAttributes.LogLevels.LEVEL3, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "")]
		[Display(Name = "Time of maximum input power",
			Description = "The time when the maximum input power was recorded")]
		public long? DayMaxInputPEpoch { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 6000, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "W")]
		[Display(Name = "Daily maximum output power",
			Description = "Maximum output power so far this day")]
		public double? DayMaxOutputP { get; set; }

		[CustomAttributes.SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = CustomAttributes.LogLevels.LEVEL3, Role = CustomAttributes.Roles.SYSTEM_ADMIN, Visibility = CustomAttributes.Visibilities.NONE, Units = "")]
		[Display(Name = "Time of maximum output power",
			Description = "The time when the maximum output power was recorded")]
		public long? DayMaxOutputPEpoch { get; set; }

		/// <summary>
		/// Status is a non-nullable enum, so a new Battery starts at the enum's default zero-valued
		/// member rather than at null.
		/// </summary>
		[CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "")]
		[Display(Name = "Status of the Battery", Description = "What mode the Battery is currently in.")]
		public Enums.SystemStatusEnums.BatteryStatusValue Status { get; set; }
	}
}
