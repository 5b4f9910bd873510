using System;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
    /// <summary>
    /// The status of the backup load (subset or whole)
    /// </summary>
    public class BackupLoadStatus : ICloneable
    {
        /// <summary>
        /// Backup load circuit voltage
        /// </summary>
        [SystemStatus(MinValue = 230, MaxValue = 250, LogLevel = LogLevels.LEVEL3, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "V")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Voltage", Description = "Voltage in the household circuits")]
        public double? V { get; set; }

        /// <summary>
        /// Backup load circuit current
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 200, LogLevel = LogLevels.LEVEL3, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "A")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Current", Description = "Electric current being used in the backup circuit")]
        public double? I { get; set; }

        /// <summary>
        /// Backup load circuit power
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "W")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Power", Description = "Power being used by the backup circuit")]
        public double? P { get; set; }


        /// <summary>
        /// Backup load circuit frequency (Hz)
        /// </summary>
        [SystemStatus(MinValue = 45, MaxValue = 55, LogLevel = LogLevels.LEVEL5, Role = Roles.USER, Visibility = Visibilities.NONE, Units = "Hz")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Frequency", Description = "Frequency in the backup circuit")]
        public double? F { get; set; }

        /// <summary>
        /// The grid transfer Off, Disconnected, Connected state of the AC Load interface
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Status", Description = "Connection state")]
        public Enums.SystemStatusEnums.Status Status { get; set; }

        /// <summary>
        /// All day total load E (kWh)
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 2000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "kWh")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Day Total", Description = "Total energy used this day by the backup circuit")]
        public double? DayTotalE { get; set; }

        /// <summary>
        /// Backup load circuit peak power for a 10sec average
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Maximum Power", Description = "Peak load on backup circuit for the day (10 sec average)")]
        public double? DayMaxP { get; set; }

        /// <summary>
        /// When backup load circuit Max Power occurred
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Max Power Epoch", Description = "Epoch when the maximum power occurred")]
        public long? DayMaxPEpoch { get; set; }


        /// <summary>
        /// Clone all the data members into a new object and return it
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every member is a nullable number or an enum, so the memberwise copy is already
            // independent of the source. The attribute ranges, such as 230 to 250 V and 45 to 55
            // Hz, are metadata only and are not checked on the copy.
            BackupLoadStatus newBackupLoadStatus = (BackupLoadStatus)this.MemberwiseClone();
            // The result is typed as object because of ICloneable, and SystemStatus.Clone casts it
            // back to BackupLoadStatus.
            return newBackupLoadStatus;
        }
    }
}
