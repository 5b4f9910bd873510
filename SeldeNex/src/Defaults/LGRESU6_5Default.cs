/*
 * Constant limits read through IBatteryDefault; every value matches LGRESU6_4Default, with
 * currents 100, capacity 126 and float settings at zero.
 */
namespace SeldeNex.Defaults
{
    public class LGRESU6_5Default : IBatteryDefault
    {
        public double ChargeMaxVoltage => 58.1;
        public double ChargeMaxCurrent => 100;
        public double DischargeMinVoltage => 45.2;
        public double DischargeMaxCurrent => 100;
        public int MinimumSoC => 30;
        public double FloatVoltage => 0;
        public double FloatCurrent => 0;
        public int FloatTimeInMinutes => 0;
        public int Capacity => 126;
    }
}
