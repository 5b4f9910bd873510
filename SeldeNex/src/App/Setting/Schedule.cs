/*
 * Plain data shapes for a schedule: an ordered list of tasks, each with start and end times as
 * strings, a mode, power, recurrence, priority, and lists of dispatchable loads and IoT devices.
 */
using System.Collections.Generic;

namespace SeldeNex.App.Setting
{
    public class Schedule
    {
        public List<ScheduleItem> Tasks { get; set; }

        public Schedule()
        {
            Tasks = new List<ScheduleItem>();
        }
    }

    public class ScheduleItem
    {
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Mode { get; set; }
        public int PowerInWatts { get; set; }
        public int Recurring { get; set; }
        public int Priority { get; set; }
        public List<LoadDetail> DispatchableLoads { get; set; }
        public List<LoadDetail> IoTDevices { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so loads and devices can be added to a new item
        /// straight away.
        /// </summary>
        public ScheduleItem()
        {
            DispatchableLoads = new List<LoadDetail>();
            IoTDevices = new List<LoadDetail>();
        }
    }

    public class LoadDetail
    {
        public string Name { get; set; }
        public string ID { get; set; }
        public string Mode { get; set; }
    }
}
