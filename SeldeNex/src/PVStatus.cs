/*
 * Turns a list of PV entries into array-wide figures. Power, all-time energy and daily energy are
 * sums over PVs, and the status is Generating if any entry is generating. Only the list is stored,
 * so every figure is recomputed on each read, and Clone only has to copy the list.
 */
using SeldeNex.Enums;
using SeldeNex.Utils;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SeldeNex
{
	public class PVStatus : ICloneable
	{
		public List<PV> PVs { get; set; } = new List<PV>();

		[CustomAttributes.SystemStatus(MinValue = 0, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.SIMPLE, Units = "W")]
		[Display(Name = "Power", Description = "The total output power")]
		public double? P { get { return PVs.Sum(pv => pv.P); } }

		[CustomAttributes.SystemStatus(MinValue = 0, LogLevel = CustomAttributes.LogLevels.LEVEL2, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.DETAILED, Units = "kWh")]
		[Display(Name = "All time total generation", Description = "The total energy generation total since installation")]
		public double? AllTimeTotalE { get { return PVs.Sum(pv => pv.AllTimeTotalE); } }

		/// <summary>
		/// P and AllTimeTotalE give 0 for an empty list, but this returns null unless at least one
		/// PV has a day total. With values 1.5 and null, Any succeeds and Sum skips the null,
		/// giving 1.5.
		/// </summary>
		[CustomAttributes.SystemStatus(MinValue = 0, LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.SIMPLE, Units = "kWh")]
		[Display(Name = "Day total generation", Description = "The total energy generated this day")]
		public double? DayTotalE { get { return PVs.Any(pv => pv.DayTotalE != null) ? PVs.Sum(pv => pv.DayTotalE) : null; } }

		[CustomAttributes.SystemStatus(LogLevel = CustomAttributes.LogLevels.LEVEL1, Role = CustomAttributes.Roles.USER, Visibility = CustomAttributes.Visibilities.SIMPLE, Units = "")]
		[Display(Name = "Status", Description = "Current state of solar array")]
		public SystemStatusEnums.PVStatusValue Status
		{
			get
			{
				// One generating entry is enough, and an empty list gives NotGenerating.
				return PVs.Exists(pv => pv.Status.Equals(SystemStatusEnums.PVStatusValue.Generating)) ?
					SystemStatusEnums.PVStatusValue.Generating :
					SystemStatusEnums.PVStatusValue.NotGenerating;
			}
		}

		public object Clone()
		{
			PVStatus pvStatus = (PVStatus)MemberwiseClone();
			// A new list gives the clone totals that change only with its own PVs.
			pvStatus.PVs = PVs?.ToList();
			return pvStatus;
		}
	}
}
