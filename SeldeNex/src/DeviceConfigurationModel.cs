/*
 * Defines the JSON shape of a device's configuration. A DeviceConfiguration root holds
 * notification toggles, one inverter operation with its timed schedules, dispatchable loads with
 * an automatic schedule plus manual schedules, and IoT devices with their own schedules. Each
 * JsonProperty Order fixes where that property appears in Newtonsoft.Json output, so renumbering
 * changes the serialized layout. Most constructors fill strings, lists and nested objects, so a
 * freshly built tree can be serialized or appended to without null checks. Schedule times are
 * 12-hour "hh:mmtt" strings, and the three comparer classes sort schedule lists by parsing
 * StartTime in that format.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SeldeNex
{
    public class DeviceConfiguration
    {
        [JsonProperty(Order = 1)]
        public int DeviceId { get; set; }
        [JsonProperty(Order = 2)]
        public string DeviceSerialNumber { get; set; }
        [JsonProperty(Order = 3)]
        public string TimeZoneId { get; set; }
        [JsonProperty(Order = 4)]
        public string DeviceModel { get; set; }
        [JsonProperty(Order = 5)]
        public string DateTimeUpdated { get; set; }
        [JsonProperty(Order = 6)]
        public IList<NotificationSetting> Notifications { get; set; }
        [JsonProperty(Order = 7)]
        public InverterOperation InverterOperation { get; set; }
        [JsonProperty(Order = 8)]
        public IList<DispatchableLoadSetting> DispatchableLoads { get; set; }
        [JsonProperty(Order = 9)]
        public IList<IoTDeviceSetting> IoTDevices { get; set; }

        public DeviceConfiguration()
        {
            // default(DateTime) is midnight on 0001-01-01, so a new configuration reports
            // DateTimeUpdated as "0001-01-01 00:00:00" until a caller sets a real time. The value
            // is kept as a formatted string, not as a DateTime.
            var timestamp = default(DateTime);
            this.DateTimeUpdated = timestamp.ToString("yyyy-MM-dd HH:mm:ss");
            this.DeviceId = 0;
            this.DeviceSerialNumber = string.Empty;
            this.TimeZoneId = string.Empty;
            this.DeviceModel = string.Empty;
            // Lists and the nested InverterOperation start empty rather than null, so callers can
            // add entries straight away.
            this.Notifications = new List<NotificationSetting>();
            this.InverterOperation = new InverterOperation();
            this.DispatchableLoads = new List<DispatchableLoadSetting>();
            this.IoTDevices = new List<IoTDeviceSetting>();
        }

        /// <summary>
        /// Rule ids fall in bands of a hundred: 101-102, 201-203 and 301-302.
        /// NotificationSetting.RuleId is a plain int, so a stored id is not checked against this
        /// enum.
        /// </summary>
        public enum IOTRule_Notification
        {
            GroundFaultDetected = 101,
            DeviceDisconnected = 102,
            PeakTimeSupport = 201,
            DispatchableLoads = 202,
            MinimumLoads = 203,
            InverterMode = 301,
            DispatchableLoadMode = 302
        }
    }

    /// <summary>
    /// Holds the fields shared by the timed schedules. StartTime and EndTime are free strings, but
    /// the comparers require StartTime in "hh:mmtt" form. The Display attributes supply readable
    /// labels to anything that reads DataAnnotations.
    /// </summary>
    public abstract class BaseSchedule
    {
        [JsonProperty(Order = 1), System.ComponentModel.DataAnnotations.Display(Name = "Start Time")]
        public string StartTime { get; set; }
        [JsonProperty(Order = 2), System.ComponentModel.DataAnnotations.Display(Name = "End Time")]
        public string EndTime { get; set; }
        [JsonProperty(Order = 3), System.ComponentModel.DataAnnotations.Display(Name = "Scheduled to run")]
        public bool Recurring { get; set; }
        [JsonProperty(Order = 4), System.ComponentModel.DataAnnotations.Display(Name = "Schedule Date")]
        public string ScheduleDate { get; set; }
    }

    /// <summary>
    /// Pairs an Id and a RuleId with an on/off flag; a new instance is 0, 0 and off.
    /// </summary>
    public class NotificationSetting
    {
        [JsonProperty(Order = 1)]
        public int Id { get; set; }

        [JsonProperty(Order = 2)]
        public int RuleId { get; set; }
        
        [JsonProperty(Order = 3)]
        public bool Enabled { get; set; }

        public NotificationSetting()
        {
            this.Id = 0;
            this.RuleId = 0;
            this.Enabled = false;
        }
    }

    public class InverterOperation
    {
        [JsonProperty(Order = 1), System.ComponentModel.DataAnnotations.Display(Name = "Type")]
        public string Type { get; set; }
        [JsonProperty(Order = 2), System.ComponentModel.DataAnnotations.Display(Name = "Mode")]
        public string Mode { get; set; }
        [JsonProperty(Order = 3), System.ComponentModel.DataAnnotations.Display(Name = "Power in watts")]
        public long PowerInWatts { get; set; }
        /// <summary>
        /// This is a concrete List rather than IList, so it can be sorted in place with List.Sort
        /// and ComparerInverterSchedule.
        /// </summary>
        [JsonProperty(Order = 4)]
        public List<InverterSchedule> Schedules { get; set; }

        public InverterOperation()
        {
            // Defaults: Type "Set", Mode "Auto", 0 W and no schedules.
            this.Type = "Set";
            this.Mode = "Auto";
            this.PowerInWatts = 0;
            this.Schedules = new List<InverterSchedule>();
        }
    }

    public class InverterSchedule : BaseSchedule
    {
        [JsonProperty(Order = 5), System.ComponentModel.DataAnnotations.Display(Name = "Mode")]
        public string Mode { get; set; }
        [JsonProperty(Order = 6), System.ComponentModel.DataAnnotations.Display(Name = "Power")]
        public long PowerInWatts { get; set; }

        public InverterSchedule()
        {
            // The start is the current local time in 12-hour form with AM/PM. Built at 14:05, it
            // gives StartTime "02:05PM" and EndTime "02:06PM". At 23:59 the end becomes "12:00AM",
            // which parses as midnight and so sorts before the start.
            this.StartTime = DateTime.Now.ToString("hh:mmtt");
            this.EndTime = DateTime.Now.AddMinutes(1).ToString("hh:mmtt");

            this.Mode = "Auto";
            this.Recurring = false;

            this.PowerInWatts = 0;

            // ScheduleDate here uses "yyyy-MM-dd", whereas DispatchableLoadScheduleAuto uses
            // "dd/MM/yyyy", so code that parses these dates must use the format of the matching
            // type.
            this.ScheduleDate = DateTime.Now.ToString("yyyy-MM-dd");
        }
    }

    public class ComparerInverterSchedule : IComparer<InverterSchedule>
    {
        /// <summary>
        /// Orders by time of day only, because ParseExact places both times on the same date.
        /// "09:30AM" (09:30) sorts before "01:15PM" (13:15), giving a negative result. EndTime,
        /// ScheduleDate and Recurring are ignored. The null provider means the current culture
        /// supplies the AM/PM designators, and a StartTime that is null or not in "hh:mmtt" form
        /// makes ParseExact throw.
        /// </summary>
        public int Compare(InverterSchedule a, InverterSchedule b)
        {
            var timeA = DateTime.ParseExact(a.StartTime, "hh:mmtt", null);
            var timeB = DateTime.ParseExact(b.StartTime, "hh:mmtt", null);

            return timeA.CompareTo(timeB);
        }
    }

    public class DispatchableLoadSetting
    {
        [JsonProperty(Order = 1), System.ComponentModel.DataAnnotations.Display(Name = "Name")]
        public string Name { get; set; }
        [JsonProperty(Order = 2), System.ComponentModel.DataAnnotations.Display(Name = "ID")]
        public string ID { get; set; }
        [JsonProperty(Order = 3), System.ComponentModel.DataAnnotations.Display(Name = "Type")]
        public string Type { get; set; }
        [JsonProperty(Order = 4)]
        public DispatchableLoadScheduleAuto AutoSchedule { get; set; }
        [JsonProperty(Order = 5)]
        public List<DispatchableLoadSchedule> ManualSchedules { get; set; }

        public DispatchableLoadSetting()
        {
            this.ID = string.Empty;
            this.Name = string.Empty;
            // Defaults to Type "Auto" with an empty auto schedule and no manual schedules.
            this.Type = "Auto";
            this.AutoSchedule = new DispatchableLoadScheduleAuto();
            this.ManualSchedules = new List<DispatchableLoadSchedule>();
        }
    }

    /// <summary>
    /// Adds nothing to BaseSchedule and has no constructor, so StartTime, EndTime and ScheduleDate
    /// stay null until set.
    /// </summary>
    public class DispatchableLoadSchedule : BaseSchedule
    {
    }

    public class ComparerDispatchableLoad_Relay : IComparer<DispatchableLoadSchedule>
    {
        /// <summary>
        /// Uses the same StartTime ordering as ComparerInverterSchedule, applied to manual
        /// dispatchable-load schedules. A schedule whose StartTime was never set throws here.
        /// </summary>
        public int Compare(DispatchableLoadSchedule a, DispatchableLoadSchedule b)
        {
            var timeA = DateTime.ParseExact(a.StartTime, "hh:mmtt", null);
            var timeB = DateTime.ParseExact(b.StartTime, "hh:mmtt", null);

            return timeA.CompareTo(timeB);
        }
    }

    public class DispatchableLoadScheduleAuto
    {
        [JsonProperty(Order = 1), System.ComponentModel.DataAnnotations.Display(Name = "Scheduled to run")]
        public bool Recurring { get; set; }
        [JsonProperty(Order = 2), System.ComponentModel.DataAnnotations.Display(Name = "Period in minutes")]
        public long PeriodInMinutes { get; set; }
        [JsonProperty(Order = 3), System.ComponentModel.DataAnnotations.Display(Name = "Schedule Date")]
        public string ScheduleDate { get; set; }

        public DispatchableLoadScheduleAuto()
        {
            this.PeriodInMinutes = 0;
            this.Recurring = false;
            this.ScheduleDate = DateTime.Now.ToString("dd/MM/yyyy");
        }
    }

    public class IoTDeviceSetting
    {
        [JsonProperty(Order = 1), System.ComponentModel.DataAnnotations.Display(Name = "ID")]
        public string ID { get; set; }
        [JsonProperty(Order = 2), System.ComponentModel.DataAnnotations.Display(Name = "Name")]
        public string Name { get; set; }
        [JsonProperty(Order = 3), System.ComponentModel.DataAnnotations.Display(Name = "Type")]
        public string Type { get; set; }
        [JsonProperty(Order = 4)]
        public List<IoTDeviceSchedule> IoTDeviceSchedules { get; set; }

        public IoTDeviceSetting()
        {
            this.ID = string.Empty;
            this.Name = string.Empty;
            // Defaults to Type "Off" with no schedules.
            this.Type = "Off";
            this.IoTDeviceSchedules = new List<IoTDeviceSchedule>();
        }
    }

    public class IoTDeviceSchedule : BaseSchedule
    {
    }

    public class ComparerDispatchableLoad_IoT : IComparer<IoTDeviceSchedule>
    {
        /// <summary>
        /// Uses the same StartTime-only ordering as the other two comparers, here for IoT device
        /// schedules.
        /// </summary>
        public int Compare(IoTDeviceSchedule a, IoTDeviceSchedule b)
        {
            var timeA = DateTime.ParseExact(a.StartTime, "hh:mmtt", null);
            var timeB = DateTime.ParseExact(b.StartTime, "hh:mmtt", null);

            return timeA.CompareTo(timeB);
        }
    }
}
