/*
 * Constant battery limits read through IBatteryDefault; they equal AquionS20PDefault apart from a
 * float time of 4 minutes and a capacity of 48.
 */
namespace SeldeNex.Defaults
{
    public class AquionS30Default : IBatteryDefault
    {
        public double ChargeMaxVoltage => 57.6;
        public double ChargeMaxCurrent => 17;
        public double DischargeMinVoltage => 40;
        public double DischargeMaxCurrent => 17;
        public int MinimumSoC => 0;
        public double FloatVoltage => 54;
        public double FloatCurrent => 2;
        public int FloatTimeInMinutes => 4;
        public int Capacity => 48;
    }
}
