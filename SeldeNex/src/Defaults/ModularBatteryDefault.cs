/*
 * Scales a one-unit IBatteryDefault to a number of units. Charge, discharge and float currents are
 * multiplied by units and then capped at 85, 100 and 5, and capacity is multiplied too. Voltages,
 * minimum SoC and float time are copied from the model unchanged.
 */
using System;

namespace SeldeNex.Defaults
{
    public class ModularBatteryDefault : IBatteryDefault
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
        public ModularBatteryDefault(IBatteryDefault batteryDefault, int units)
        {
            this.ChargeMaxVoltage = batteryDefault.ChargeMaxVoltage;
            this.ChargeMaxCurrent = Math.Min(batteryDefault.ChargeMaxCurrent * units, 85);
            this.DischargeMinVoltage = batteryDefault.DischargeMinVoltage;
            this.DischargeMaxCurrent = Math.Min(batteryDefault.DischargeMaxCurrent * units, 100);
            this.MinimumSoC = batteryDefault.MinimumSoC;
            this.FloatVoltage = batteryDefault.FloatVoltage;
            // Example: a float current of 2 with 3 units gives 6, which becomes 5; with 2 units it
            // stays at 4.
            this.FloatCurrent = batteryDefault.FloatCurrent * units > 5 ? 5 : batteryDefault.FloatCurrent * units;
            this.FloatTimeInMinutes = batteryDefault.FloatTimeInMinutes;
            // Zero units gives a capacity of 50, while the currents above come out as 0 in that
            // case.
            this.Capacity = units == 0 ? 50 : batteryDefault.Capacity * units;
        }
    }
}
