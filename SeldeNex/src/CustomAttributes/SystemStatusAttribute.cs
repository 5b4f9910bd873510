/*
 * Attribute that tags a status item with a log level, numeric and date bounds, visibility, role
 * and units; it only stores these values and checks none of them.
 */
using System;

namespace SeldeNex.CustomAttributes
{
    public class SystemStatusAttribute : Attribute
    {
        public LogLevels LogLevel { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public string MinDate { get; set; }
        public string MaxDate { get; set; }
        public Visibilities Visibility { get; set; }
        public Roles Role { get; set; }
        public string Units { get; set; }
    }
}
