using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
    /// <summary>
    /// The status of the Ouija board (I2C communication Board)
    /// </summary>
    public class OuijaBoard : ICloneable
    {
        /// <summary>
        /// Shows if we have BMS comms
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "BMS Communications", Description = "Shows if we have BMS communication")]
        public bool? BMSComms { get; set; }

        /// <summary>
        /// Shows if we have battery cabinet(board) comms
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Battery cabinet (board) Communications", Description = "Shows if we have battery cabinet(board) communication")]
        public bool? BatteryCabinetComms { get; set; }

        /// <summary>
        /// Shows if we have meter comms
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "CT Communications", Description = "Shows if we have meter communication")]
        public bool? CTComms { get; set; }

        /// <summary>
        /// Shows if we have inverter comms
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Inverter Communications", Description = "Shows if we have inverter communication")]
        public bool? InverterComms { get; set; }

        /// <summary>
        /// Shows if we have relay comms
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Relay Communications", Description = "Shows if we have relay communication")]
        public bool? RelayComms { get; set; }

        /// <summary>
        /// Shows the hardware type of the I2C board
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Hardware version")]
        public SystemStatusEnums.OuijaBoardHardware HardwareVersion { get; set; }

        /// <summary>
        /// Shows the software version of the I2C board
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "ROSS software version")]
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Shows the serial number of the I2C board
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Serial number")]
        public string SN { get; set; }

        /// <summary>
        /// Shows the registered Windows time of the I2C board
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Windows time", Description = "Raspberry Pi Windows Core's current time")]
        public DateTime? WindowsTime { get; set; }

        /// <summary>
        /// Shows the time zone of the I2C board
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Time zone", Description = "Time zone value currently set in app settings")]
        public string TimeZone { get; set; }

        /// <summary>
        /// Shows if the time has Synced
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.NONE)]
        [System.ComponentModel.DataAnnotations.Display(Name = "Has Time Synced", Description = "If the inverter time even got synced")]
        public bool HasTimeSynced { get; set; }

        /// <summary>
        /// Clone OuijaBoard instance and return
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // All other members are nullable bools, an enum or strings, so the memberwise copy
            // already keeps them independent of the source.
            OuijaBoard newOuijaBoard = (OuijaBoard)this.MemberwiseClone();
            // A null WindowsTime stays null in the copy, because the memberwise copy already
            // carried the null across.
            if (WindowsTime != null)
            {
                // Building the DateTime from Ticks alone resets its Kind to Unspecified. A Utc or
                // Local WindowsTime therefore loses its Kind in the clone, while the memberwise
                // copy would have kept it.
                newOuijaBoard.WindowsTime = new DateTime(this.WindowsTime.Value.Ticks);
            }
            // The result is typed as object because of ICloneable, and SystemStatus.Clone casts it
            // back to OuijaBoard.
            return newOuijaBoard;
        }
    }
}
