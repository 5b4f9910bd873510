using System;
using Newtonsoft.Json;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
    /// <summary>
    /// The SystemStatus attribute bounds Temperature to -10 to 80, but nothing in this class
    /// enforces that range, and null means no reading.
    /// </summary>
    public class BatteryCabinetStatus : ICloneable
    {
        /// <summary>
        /// Temperature (C) inside battery cabinet
        /// </summary>
        [SystemStatus(MinValue = -10, MaxValue = 80, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Temperature", Description = "Battery cabinet internal temperature")]
        public double? Temperature { get; set; }

        /// <summary>
        /// The state of the battery cabinet fans
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Fan", Description = "State of the battery cabinet fans")]
        public SystemStatusEnums.Status FanState { get; set; }

        /// <summary>
        /// Clone all the data members into a new object and return it
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Temperature and FanState are value types, so this shallow copy shares nothing with
            // the source.
            BatteryCabinetStatus newBatteryCabinetStatus = (BatteryCabinetStatus)this.MemberwiseClone();
            // The result is typed as object because of ICloneable, and SystemStatus.Clone casts it
            // back to BatteryCabinetStatus.
            return newBatteryCabinetStatus;
        }
    }
}
