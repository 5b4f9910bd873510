using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;
using static SeldeNex.Enums.SystemStatusEnums;

namespace SeldeNex
{
    /// <summary>
    /// The status of the ACLoad interface(whole load or just the subset)
    /// </summary>
    public class ACLoadStatus : ICloneable
    {
        /// <summary>
        /// Household circuit voltage
        /// </summary>
        [SystemStatus(MinValue = 230, MaxValue = 250, LogLevel = LogLevels.LEVEL3, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "V")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Voltage", Description = "Voltage in the household circuits")]
        public double? V { get; set; }

        /// <summary>
        /// Household circuit current
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 200, LogLevel = LogLevels.LEVEL3, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "A")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Current", Description = "Electric current being used in the household (not including the backup circuit)")]
        public double? I { get; set; }

        /// <summary>
        /// Household circuit power
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "W")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Power", Description = "Power being used by household loads (not including the backup circuit)")]
        public double? P { get; set; }

        /// <summary>
        /// Household circuit frequency (Hz)
        /// </summary>
        [SystemStatus(MinValue = 45, MaxValue = 55, LogLevel = LogLevels.LEVEL5, Role = Roles.USER, Visibility = Visibilities.NONE, Units = "Hz")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Frequency", Description = "Frequency of electricity in the household circuits (matches the grid frequency)")]
        public double? F { get; set; }

        /// <summary>
        /// The grid transfer Off, Disconnected, Connected state of the AC Load interface
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Status", Description = "Connection state")]
        public SystemStatusEnums.Status Status { get; set; }

        /// <summary>
        /// Phases of AC Load 
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Phases", Description = "Different AC power phases for the Load")]
        public List<Phase> Phases { get; set; }

        /// <summary>
        /// All day total load E (kWh)
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 2000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "kWh")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Day Total", Description = "Total energy used this day by the household (not including the backup circuit)")]
        public double? DayTotalE { get; set; }

        /// <summary>
        /// Max power of Load
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 50000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "W")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Maximum Power", Description = "Peak household load for the day (10 sec average)")]
        public double? DayMaxP { get; set; }

        /// <summary>
        /// Time when Max Power was registered
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Max Power Epoch", Description = "Epoch when the maximum power occurred")]
        public long? MaxPEpoch { get; set; }

        /// <summary>
        /// Clone all the data members into a new object and return it
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The memberwise copy carries over the scalar readings, but it still shares the Phases
            // list with the source until the next line replaces it.
            ACLoadStatus newACLoadStatus = (ACLoadStatus)this.MemberwiseClone();
            // ToList gives the clone its own list, but the Phase items inside are the same
            // instances. A null Phases stays null here, unlike SystemStatus.Clone, which turns
            // null lists into empty ones.
            newACLoadStatus.Phases = (this.Phases?.ToList());
            // The result is typed as object because of ICloneable, and SystemStatus.Clone casts it
            // back to ACLoadStatus.
            return newACLoadStatus;
        }
    }
}
