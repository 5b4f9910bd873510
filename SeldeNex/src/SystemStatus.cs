using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
    /// <summary>
    /// This class contains all the information relevant to a system status call
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SystemStatus : ICloneable
    {
        /// <summary>
        /// The version of the data structures in SystemStatus
        /// </summary>
        [JsonProperty]
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Data Version")]
        public Enums.SystemStatusEnums.DataVersion DataVersion { get; set; }

        /// <summary>
        /// The generation of the inverter hardware
        /// </summary>
        [JsonProperty]
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "System generation")]
        public Enums.SystemStatusEnums.Generation Generation { get; set; } = Enums.SystemStatusEnums.Generation.Gen2;

        /// <summary>
        /// Date (DateTime) that System status was generated
        /// </summary>
        [JsonProperty]
        [SystemStatus(MinDate = "1/1/2015", LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.NONE, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Time", Description = "Date and time that the system status was generated")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Date (Epoch (DateTimeOffset)) that System status was generated
        /// </summary>
        [JsonProperty]
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [System.ComponentModel.DataAnnotations.Display(Name = "Epoch", Description = "Date and time as an epoch value")]
        public long Epoch { get; set; }

        /// <summary>
        /// Demand Response Enabling Device
        /// </summary>
        [JsonProperty]
        public DREDStatus DRED { get; set; }

        /// <summary>
        /// Onsite AC Load
        /// </summary>
        [JsonProperty]
        public ACLoadStatus ACLoad { get; set; }

        /// <summary>
        /// Backup load circuit
        /// </summary>
        [JsonProperty]
        public BackupLoadStatus BackupLoad { get; set; }

        /// <summary>
        /// Power grid
        /// </summary>
        [JsonProperty]
        public GridStatus Grid { get; set; }

        /// <summary>
        /// Inverter
        /// </summary>
        [JsonProperty]
        public InverterStatus Inverter { get; set; }

        /// <summary>
        /// Solar/Photovoltaic
        /// </summary>
        [JsonProperty]
        public PVStatus PV { get; set; }

        /// <summary>
        /// Battery charging/discharging cabinet (includes battery)
        /// </summary>
        [JsonProperty]
        public BatteryCabinetStatus BatteryCabinet { get; set; }

        /// <summary>
        /// Battery connected between PV and Inverter
        /// </summary>
        [JsonProperty]
        public BatteryStatus Battery { get; set; }

        /// <summary>
        /// Connection between the inverter and a data connection (not internal nor external coms)
        /// </summary>
        [JsonProperty]
        public ConnectionStatus ConnectionStatus { get; set; }

        /// <summary>
        /// Relays
        /// </summary>
        [JsonProperty]
        public List<RelayStatus> Relays { get; set; }

        /// <summary>
        /// Communication Board
        /// </summary>
        [JsonProperty]
        public OuijaBoard OuijaBoard { get; set; }
        
        /// <summary>
        /// IOT Devices
        /// </summary>
         [JsonProperty]
        public List<IoTDevice> IoTDevices { get; set; } 


        /// <summary>
        /// System Status Errors
        /// </summary>
        [JsonProperty]
        public List<Error> SystemStatusErrors { get; set; } = new List<Error>();

        /// <summary>
        /// Clone method
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies the value-type fields (DataVersion, Generation, Date, Epoch)
            // as they are, but the copy still shares every reference-type member with this
            // instance until the lines below replace each of them.
            SystemStatus newSystemStatus = (SystemStatus)this.MemberwiseClone();
            // Each null sub-status becomes a fresh default instance rather than null, so a clone
            // never has a null section even when the source does. Code that treats null as "not
            // reported" sees different data on the clone than on the original.
            newSystemStatus.DRED = (DREDStatus)(this.DRED?.Clone() ?? new DREDStatus());
            newSystemStatus.ACLoad = (ACLoadStatus)(this.ACLoad?.Clone() ?? new ACLoadStatus());
            newSystemStatus.BackupLoad = (BackupLoadStatus)(this.BackupLoad?.Clone() ?? new BackupLoadStatus());
            newSystemStatus.Grid = (GridStatus)(this.Grid?.Clone() ?? new GridStatus());
            newSystemStatus.Inverter = (InverterStatus)(this.Inverter?.Clone() ?? new InverterStatus());
            newSystemStatus.PV = (PVStatus)(this.PV?.Clone() ?? new PVStatus());
            newSystemStatus.BatteryCabinet = (BatteryCabinetStatus)(this.BatteryCabinet?.Clone() ?? new BatteryCabinetStatus());
            newSystemStatus.Battery = (BatteryStatus)(this.Battery?.Clone() ?? new BatteryStatus());
            newSystemStatus.ConnectionStatus = (ConnectionStatus)(this.ConnectionStatus?.Clone() ?? new ConnectionStatus());
            // ToList makes a new list, so adding or removing relays on the clone leaves this
            // instance alone. The RelayStatus items inside it are still the same objects, because
            // RelayStatus has no Clone method here.
            newSystemStatus.Relays = (this.Relays?.ToList() ?? new List<RelayStatus>());
            newSystemStatus.OuijaBoard = (OuijaBoard)(this.OuijaBoard?.Clone() ?? new OuijaBoard());
            // This is a new list over the same IoTDevice objects, so it is only a shallow copy. A
            // null list on the source becomes an empty list on the clone.
            newSystemStatus.IoTDevices = (this.IoTDevices?.ToList() ?? new List<IoTDevice>());
            // Like Relays, this is a new list that holds the same Error instances as the source.
            newSystemStatus.SystemStatusErrors = (this.SystemStatusErrors?.ToList() ?? new List<Error>());

            // The result is typed as object because of ICloneable, so callers must cast it back to
            // SystemStatus.
            return newSystemStatus;
        }
    }
}
