/*
 * Holds a snapshot of grid-meter readings, fault records and daily energy totals, plus a list of
 * per-phase readings. Each reading property carries a SystemStatus attribute declaring its range,
 * log level, role, visibility and units, and a Display attribute giving its name and description,
 * so code that reads these attributes can label and bound the values without hard-coding them.
 * Clone gives a copy whose Phases list can be changed without touching the original list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
	public class GridStatus : ICloneable
	{
		/// <summary>
		/// Readings are nullable, so a new instance starts with every reading null until something
		/// assigns it; MinValue and MaxValue give the declared range, here 180 to 260 V.
		/// </summary>
		[SystemStatus(MinValue = 180, MaxValue = 260, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"V")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Voltage", Description = @"Grid voltage as measured by the meter")]
		public double? V { get; set; }

		/// <summary>
		/// Current and power are signed: per the description, a negative value such as -12 A means
		/// import.
		/// </summary>
		[SystemStatus(MinValue = -100, MaxValue = 100, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"A")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Current", Description = @"Grid current as measured by the meter. Negative values indicate power is being imported.")]
		public double? I { get; set; }

		[SystemStatus(MinValue = -25000, MaxValue = 25000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = @"W")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Power", Description = @"Power flow to or from the grid. Negative values indicate power is being imported.")]
		public double? P { get; set; }

		[SystemStatus(MinValue = 40, MaxValue = 60, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"Hz")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Frequency", Description = @"Grid frequency as measured by the meter")]
		public double? F { get; set; }

		/// <summary>
		/// Power factor is dimensionless, so Units is empty and the range is -1 to 1.
		/// </summary>
		[SystemStatus(MinValue = -1, MaxValue = 1, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Power Factor", Description = @"Grid power factor")]
		public double? PowerFactor { get; set; }

		/// <summary>
		/// Status is the only non-nullable property and declares no range; a new instance holds the
		/// enum's default, the value 0.
		/// </summary>
		[SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Status", Description = @"Indicates grid status")]
		public SystemStatusEnums.GridStatusValue Status { get; set; }

		/// <summary>
		/// The range of 30 to 70 Hz is wider than F's 40 to 60, so a faulted frequency such as 35
		/// Hz still lies inside its declared bounds; fault fields are LEVEL3 and SYSTEM_ADMIN,
		/// unlike the live readings.
		/// </summary>
		[SystemStatus(MinValue = 30, MaxValue = 70, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = @"Hz")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Frequency fault", Description = @"Frequency during the latest frequency fault")]
		public double? FreqFault { get; set; }

		/// <summary>
		/// Pairs with FreqFault as the epoch of the same latest fault, stored as a long with empty
		/// Units.
		/// </summary>
		[SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Frequency Fault Epoch", Description = @"Epoch of the latest frequency fault")]
		public long? FreqFaultEpoch { get; set; }

		/// <summary>
		/// Likewise 100 to 300 V, wider than V's 180 to 260, and paired with VFaultEpoch below.
		/// </summary>
		[SystemStatus(MinValue = 100, MaxValue = 300, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = @"V")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Voltage Fault", Description = @"Voltage during the latest voltage fault")]
		public double? VFault { get; set; }

		[SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Voltage Fault Epoch", Description = @"Epoch of the latest voltage fault")]
		public long? VFaultEpoch { get; set; }

		/// <summary>
		/// Daily totals are capped at 600 kWh, while the all-time totals below declare only
		/// MinValue 0 and no upper bound.
		/// </summary>
		[SystemStatus(MinValue = 0, MaxValue = 600, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = @"kWh")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Day Total Import", Description = @"Total energy imported from the grid this day")]
		public double? DayTotalImportE { get; set; }

		[SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"kWh")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"All Time Total Import", Description = @"All time total energy imported from the grid")]
		public double? AllTimeTotalImportE { get; set; }

		[SystemStatus(MinValue = 0, MaxValue = 600, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = @"kWh")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Day Total Export", Description = @"Total energy exported to the grid this day")]
		public double? DayTotalExportE { get; set; }

		[SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"kWh")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"All Time Total Export", Description = @"All time total energy exported to the grid")]
		public double? AllTimeTotalExportE { get; set; }

		/// <summary>
		/// Daily maxima are non-negative magnitudes from 0 to 10000 W, unlike the signed P, and
		/// each has an epoch field after it.
		/// </summary>
		[SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"W")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Day Maximum Input Power (Instant)", Description = @"Instantaneous maximum input from the grid this day")]
		public double? DayMaxInputP { get; set; }

		[SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Day Max Input Power Epoch (Instant)", Description = @"Epoch of the max instantaneous input power")]
		public long? DayMaxInputPEpoch { get; set; }

		[SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"W")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Day Maximum Output Power (Instant)", Description = @"Instantaneous maximum output power")]
		public double? DayMaxOutputP { get; set; }

		[SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Day Max Output Power Epoch (Instant)", Description = @"Epoch of the instantaneous max output power")]
		public long? DayMaxOutputPEpoch { get; set; }

		/// <summary>
		/// Per-phase readings; this property has no attributes and may be null.
		/// </summary>
		public List<Phase> Phases { get; set; }

		/// <summary>
		/// MemberwiseClone copies every scalar and enum value, then Phases gets a new list holding
		/// the same Phase objects. Adding or removing entries in the clone's list leaves the
		/// original alone, but editing a Phase through either object changes it for both.
		/// </summary>
		public object Clone()
		{
			GridStatus clone = (GridStatus)MemberwiseClone();
			// The null-conditional keeps a null Phases null in the clone instead of throwing.
			clone.Phases = Phases?.ToList();
			return clone;
		}

	}
}
