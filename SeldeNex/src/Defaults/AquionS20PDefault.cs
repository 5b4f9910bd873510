/*
 * Constant battery limits read through IBatteryDefault; they match AquionS30Default except for a
 * float time of 1 minute and a capacity of 47 instead of 48.
 */
namespace SeldeNex.Defaults
{
    public class AquionS20PDefault : IBatteryDefault
    {
        public double ChargeMaxVoltage => 57.6;
        public double ChargeMaxCurrent => 17;
        public double DischargeMinVoltage => 40;
        public double DischargeMaxCurrent => 17;
        public int MinimumSoC => 0;
        public double FloatVoltage => 54;
        public double FloatCurrent => 2;
        public int FloatTimeInMinutes => 1;
        public int Capacity => 47;
    }
}
