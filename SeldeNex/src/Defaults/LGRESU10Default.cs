/*
 * Constant limits read through IBatteryDefault, with charge and discharge currents of 119 and a
 * capacity of 189; float settings are zero and minimum SoC is 30.
 */
namespace SeldeNex.Defaults
{
    public class LGRESU10Default : IBatteryDefault
    {
        public double ChargeMaxVoltage => 58.1;
        public double ChargeMaxCurrent => 119;
        public double DischargeMinVoltage => 45.2;
        public double DischargeMaxCurrent => 119;
        public int MinimumSoC => 30;
        public double FloatVoltage => 0;
        public double FloatCurrent => 0;
        public int FloatTimeInMinutes => 0;
        public int Capacity => 189;
    }
}
