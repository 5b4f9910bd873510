/*
 * Holds one phase's power factor, voltage, current and power, with the same SystemStatus ranges,
 * log levels and Display texts as the matching GridStatus properties; GridStatus.Clone shares
 * Phase instances between copies rather than copying them.
 */
using System.ComponentModel.DataAnnotations;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
	/// <summary>
	/// Every property is nullable, so a new Phase has all readings null; a change to a Phase is
	/// seen by every GridStatus whose list holds it.
	/// </summary>
	public class Phase
	{
		/// <summary>
		/// Dimensionless, so the declared range is -1 to 1.
		/// </summary>
		[SystemStatus(MinValue = -1, MaxValue = 1, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Power Factor", Description = @"Grid power factor")]
		public double? PowerFactor { get; set; }

		[SystemStatus(MinValue = 180, MaxValue = 260, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Voltage", Description = @"Grid voltage as measured by the meter")]
		public double? V { get; set; }

		[SystemStatus(MinValue = -100, MaxValue = 100, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Current", Description = @"Grid current as measured by the meter. Negative values indicate power is being imported.")]
		public double? I { get; set; }

		/// <summary>
		/// The range here is -25000 to 25000, as on GridStatus.P.
		/// Negative values mean import, as in the grid-level reading.
		/// </summary>
		[SystemStatus(MinValue = -25000, MaxValue = 25000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = @"")]
		[System.ComponentModel.DataAnnotations.Display(Name = @"Power", Description = @"Power flow to or from the grid. Negative values indicate power is being imported.")]
		public double? P { get; set; }

	}
}
