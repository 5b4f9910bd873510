/*
 * Constant battery limits for one model, read through IBatteryDefault; its charge voltage of 59.5
 * is the highest of the Aquion set, and its capacity is 48.
 */
namespace SeldeNex.Defaults
{
    public class AquionAspen48S2_2Default : IBatteryDefault
    {
        public double ChargeMaxVoltage => 59.5;
        public double ChargeMaxCurrent => 20;
        public double DischargeMinVoltage => 40;
        public double DischargeMaxCurrent => 20;
        public int MinimumSoC => 0;
        public double FloatVoltage => 55;
        public double FloatCurrent => 2;
        public int FloatTimeInMinutes => 4;
        public int Capacity => 48;
    }
}
