using System;

namespace LorviTix
{
    /// <summary>
    /// App-wide values.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// This phone's id as a device's users list holds it; a new one each time the app starts.
        /// </summary>
        public static readonly string my_device_id = Guid.NewGuid().ToString("N");
    }
}
