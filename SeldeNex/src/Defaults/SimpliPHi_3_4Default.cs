/*
 * Constant limits read through IBatteryDefault; the same as SimpliPHi_2_6Default except for a
 * discharge current of 33 and a capacity of 67.
 */
namespace SeldeNex.Defaults
{
    public class SimpliPHi_3_4Default : IBatteryDefault
    {
        public double ChargeMaxVoltage => 57.6;
        public double ChargeMaxCurrent => 45;
        public double DischargeMinVoltage => 40;
        public double DischargeMaxCurrent => 33;
        public int MinimumSoC => 0;
        public double FloatVoltage => 0;
        public double FloatCurrent => 0;
        public int FloatTimeInMinutes => 0;
        public int Capacity => 67;
    }
}
