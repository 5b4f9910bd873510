/*
 * Constant limits read through IBatteryDefault, with a charge voltage of 54, equal currents of 45,
 * minimum SoC 30, capacity 50 and every float setting zero.
 */
namespace SeldeNex.Defaults
{
    public class PylonU2000ADefault : IBatteryDefault
    {
        public double ChargeMaxVoltage => 54;
        public double ChargeMaxCurrent => 45;
        public double DischargeMinVoltage => 40;
        public double DischargeMaxCurrent => 45;
        public int MinimumSoC => 30;
        public double FloatVoltage => 0;
        public double FloatCurrent => 0;
        public int FloatTimeInMinutes => 0;
        public int Capacity => 50;
    }
}
