/*
 * Constant limits read through IBatteryDefault; the discharge current of 25 is lower than the
 * charge current of 45, float settings are zero and capacity is 51.
 */
namespace SeldeNex.Defaults
{
    public class SimpliPHi_2_6Default : IBatteryDefault
    {
        public double ChargeMaxVoltage => 57.6;
        public double ChargeMaxCurrent => 45;
        public double DischargeMinVoltage => 40;
        public double DischargeMaxCurrent => 25;
        public int MinimumSoC => 0;
        public double FloatVoltage => 0;
        public double FloatCurrent => 0;
        public int FloatTimeInMinutes => 0;
        public int Capacity => 51;
    }
}
