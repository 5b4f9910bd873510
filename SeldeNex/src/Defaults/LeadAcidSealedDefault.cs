/*
 * Constant limits read through IBatteryDefault; like LeadAcidFloodedDefault but with a charge
 * voltage of 56.8, keeping its 20-minute float time and minimum SoC of 50.
 */
namespace SeldeNex.Defaults
{
    public class LeadAcidSealedDefault : IBatteryDefault
    {
        public double ChargeMaxVoltage => 56.8;
        public double ChargeMaxCurrent => 12.5;
        public double DischargeMinVoltage => 46;
        public double DischargeMaxCurrent => 20;
        public int MinimumSoC => 50;
        public double FloatVoltage => 54.4;
        public double FloatCurrent => 3;
        public int FloatTimeInMinutes => 20;
        public int Capacity => 50;
    }
}
