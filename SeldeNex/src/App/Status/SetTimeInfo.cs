/*
 * Carries a date-time and a time zone name to apply together.
 */
using System;

namespace SeldeNex.App.Status
{
    public class SetTimeInfo
    {
        public DateTime TimeToSet { get; set; }

        public String ZoneToSet { get; set; }
    }
}
