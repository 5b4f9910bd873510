using System;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
    /// <summary>
    /// DREDDisplay starts as string.Empty, but IsOn starts as null, which means the value is
    /// unknown rather than off.
    /// </summary>
    public class DREDStatus : ICloneable
    {
        /// <summary>
        /// Is DREDMode on
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "DRM Subscribed", Description = "Is the inverter listening for DRM control signals from the utility")]
        public bool? IsOn { get; set; }

        /// <summary>
        /// Which command.(if any) is active
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.NONE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Active DRM command", Description = "Shows which DRM command is active (if any)")]
        public SystemStatusEnums.DREDCommand DREDCommand { get; set; }

        /// <summary>
        /// Active DRMs command in string format
        /// Client side only behavior as DREDCommand is enum
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Active DRM command", Description = "Shows which DRM command is active (if any)")]
        public string DREDDisplay { get; set; }= string.Empty;

        /// <summary>
        /// Clone all the data members into a new object and return it
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The memberwise copy is a full copy: the members are a nullable bool, an enum and an
            // immutable string.
            DREDStatus newGTPStatus = (DREDStatus)this.MemberwiseClone();
            // The result is typed as object because of ICloneable, and SystemStatus.Clone casts it
            // back to DREDStatus.
            return newGTPStatus;
        }
    }
}
