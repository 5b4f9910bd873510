namespace SeldeNex.App.Setting
{
    /// <summary>
    /// A class for storing advanced setting default values.
    /// </summary>
    public static class ADVANCED_SETTING
    {
        /// <summary>
        /// The Min power value that the system can be limited to is 0.
        /// </summary>
        public static int MIN_EXPORT_POWER_LIMIT = 0;

        /// <summary>
        /// The Max power value that the system can be limited to being the largest system.
        /// </summary>
        public static int MAX_EXPORT_POWER_LIMIT
        {
            // Fixed at 4600, so valid limits run from 0 to 4600 inclusive; unlike the minimum,
            // this cannot be changed at run time.
            get { return 4600; }
        }
    }

    /// <summary>
    /// A class for storing default schedule setting.
    /// </summary>
    public static class SCHEDULE_SETTING
    {
        /// <summary>
        /// A value for the largest power value allowed in Inverter mode.
        /// </summary>
        public static int MAX_INVERTERMODE_POWER
        {
            // Same 4600 as MAX_EXPORT_POWER_LIMIT but defined separately, so changing one does not
            // change the other.
            get { return 4600; }
        }
    }
}
