/*
 * Maps an RSSI reading to 1–5 signal bars by its absolute value; for example, -50 becomes 50,
 * which falls in the four-bar band.
 */
namespace Mobile.Services.BleOnboarding
{
    using System;

    public static class Util
    {
        public static int RssiToBars(int rssi)
        {
            int dbValue = Math.Abs(rssi);
            if (dbValue <= 39) return 5;
            if (dbValue <= 67) return 4;
            if (dbValue <= 70) return 3;
            if (dbValue <= 90) return 2;
            return 1;
        }
    }
}
