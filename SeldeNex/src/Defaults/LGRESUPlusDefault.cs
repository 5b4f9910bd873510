/*
 * Constant limits read through IBatteryDefault, the same as LGRESU3_3Default: currents 71.4,
 * capacity 63, minimum SoC 30 and float settings zero.
 */
namespace SeldeNex.Defaults
{
    public class LGRESUPlusDefault : IBatteryDefault
    {
        public double ChargeMaxVoltage => 58.1;
        public double ChargeMaxCurrent => 71.4;
        public double DischargeMinVoltage => 45.2;
        public double DischargeMaxCurrent => 71.4;
        public int MinimumSoC => 30;
        public double FloatVoltage => 0;
        public double FloatCurrent => 0;
        public int FloatTimeInMinutes => 0;
        public int Capacity => 63;
    }
}
