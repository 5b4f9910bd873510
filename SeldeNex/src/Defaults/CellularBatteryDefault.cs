/*
 * Derives battery limits from a model's IBatteryDefault and a capacity, falling back to the
 * model's capacity when the one given is zero. Charge, discharge and float currents are fixed
 * fractions of that capacity, while the voltages, minimum SoC and float time are copied from the
 * model.
 */
namespace SeldeNex.Defaults
{
    public class CellularBatteryDefault : IBatteryDefault
    {
        public double ChargeMaxVoltage { get; set; }
        public double ChargeMaxCurrent { get; set; }
        public double DischargeMinVoltage { get; set; }
        public double DischargeMaxCurrent { get; set; }
        public int MinimumSoC { get; set; }
        public double FloatVoltage { get; set; }
        public double FloatCurrent { get; set; }
        public int FloatTimeInMinutes { get; set; }
        public int Capacity { get; set; }
        public CellularBatteryDefault(IBatteryDefault batteryDefault, int capacity)
        {
            this.Capacity = capacity == 0 ? batteryDefault.Capacity : capacity;
            this.ChargeMaxVoltage = batteryDefault.ChargeMaxVoltage;
            // This reads this.Capacity, so it must come after the line above; a capacity of 100
            // gives 25 here, 40 for discharge and 6 for float.
            this.ChargeMaxCurrent = 0.25 * (double)this.Capacity;
            this.DischargeMinVoltage = batteryDefault.DischargeMinVoltage;
            this.DischargeMaxCurrent = 0.4 * (double)this.Capacity;
            this.MinimumSoC = batteryDefault.MinimumSoC;
            this.FloatVoltage = batteryDefault.FloatVoltage;
            this.FloatCurrent = 0.06 * (double)this.Capacity;
            this.FloatTimeInMinutes = batteryDefault.FloatTimeInMinutes;
        }
    }
}
