using System;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
    /// <summary>
    /// This type has no JsonObject OptIn attribute, so Json.NET serialises all of its public
    /// properties by default, including the two that carry no SystemStatus attribute.
    /// </summary>
    public class ConnectionStatus : ICloneable
    {

        /// <summary>
        /// If the internal wifi connection is accessable
        /// </summary>
        public bool IsWIFIAccessable { get; set; }

        /// <summary>
        /// If the IoT hub is accessable
        /// </summary>
        public bool IsIOTHubAccessable { get; set; }

        /// <summary>
        /// Shows if the inverter is connected to a network
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "LAN Connection", Description = "Shows if the inverter has local network connection")]
        public bool IsLANAccessable { get; set; }

        /// <summary>
        /// Shows the type of external connection the network has
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "LAN Connection Type", Description = "Shows the type of LAN connection")]
        public SystemStatusEnums.ExternalConnectionType LANConnectionType { get; set; }

        /// <summary>
        /// The SSID of the connection
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "LAN Connection Name", Description = "Shows the name of LAN connection")]
        public string LANConnectionName { get; set; }

        /// <summary>
        /// Clone all the data members into a new object and return it
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone is enough here: every member is a bool, an enum or an immutable
            // string, so the copy shares no mutable state with the source.
            ConnectionStatus newConnectionStatus = (ConnectionStatus)this.MemberwiseClone();
            // The result is typed as object because of ICloneable, and SystemStatus.Clone casts it
            // back to ConnectionStatus.
            return newConnectionStatus;
        }
    }
}
