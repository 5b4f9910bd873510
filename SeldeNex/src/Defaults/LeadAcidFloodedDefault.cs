/*
 * Constant limits read through IBatteryDefault; they match LeadAcidSealedDefault except for a
 * charge voltage of 57.6 instead of 56.8, and the charge current of 12.5 sits below the discharge
 * current of 20.
 */
namespace SeldeNex.Defaults
{
    public class LeadAcidFloodedDefault : IBatteryDefault
    {
        public double ChargeMaxVoltage => 57.6;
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
