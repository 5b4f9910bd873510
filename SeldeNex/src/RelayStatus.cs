using Newtonsoft.Json;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
    /// <summary>
    /// The status of a relay
    /// </summary>
    public class RelayStatus
    {
        /// <summary>
        /// Internal ID of the relay
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "ID", Description = "Internal ID of the relay")]
        public SystemStatusEnums.RelayID ID { get; set; }

        /// <summary>
        /// The name the user has given this load
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Name", Description = "Name given to the relay by the user")]
        public string Name { get; set; }

        /// <summary>
        /// The current state of this relay
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Status", Description = "Status of the relay")]
        public SystemStatusEnums.Status Status { get; set; }

        /// <summary>
        /// Work State of the relay
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Mode", Description = "The mode this relay is operating in")]
        public SystemStatusEnums.RelayWorkingMode Mode { get; set; }

        /// <summary>
        /// Shows the number of minutes the relay was on in minute intervals (daily)
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 1440, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Minutes run", Description = "The number of minutes this relay has been on so far this day")]
        public double? DayMinutesRun { get; set; }
    }
}
