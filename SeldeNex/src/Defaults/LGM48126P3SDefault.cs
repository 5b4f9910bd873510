/*
 * Same limits as LGM48063P3SDefault except for a capacity of 126; the currents stay at 63 even
 * though capacity doubles, and every float setting is zero.
 */
namespace SeldeNex.Defaults
{
    public class LGM48126P3SDefault : IBatteryDefault
    {
        public double ChargeMaxVoltage => 58.1;
        public double ChargeMaxCurrent => 63;
        public double DischargeMinVoltage => 45.2;
        public double DischargeMaxCurrent => 63;
        public int MinimumSoC => 30;
        public double FloatVoltage => 0;
        public double FloatCurrent => 0;
        public int FloatTimeInMinutes => 0;
        public int Capacity => 126;
    }
}
