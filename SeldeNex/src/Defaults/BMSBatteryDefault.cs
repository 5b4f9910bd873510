/*
 * Derives battery limits from a model's IBatteryDefault plus either a capacity or a unit count. A
 * positive capacity becomes Capacity and scales the currents by whole multiples of the model
 * capacity; otherwise Capacity is the model capacity times units. In both cases charge current is
 * capped at 85 and discharge current at 100, and the voltages, minimum SoC and float settings are
 * copied from the model.
 */
using System;

namespace SeldeNex.Defaults
{
    public class BMSBatteryDefault : IBatteryDefault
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

        public BMSBatteryDefault(IBatteryDefault batteryDefault, int units, int? capacity)
        {
            // A null capacity makes this comparison false, so null, zero and negative values all
            // take the unit-count branch.
            if (capacity > 0)
            {
                Capacity = (int)capacity;

                // Integer division truncates: with a model capacity of 50 and capacity 120,
                // battery_extend is 2, not 2.4. Below the model capacity it is kept at 1, so the
                // currents stay at the model values.
                int battery_extend = batteryDefault.Capacity > 0 && capacity > 0
                                         ? Math.Max((int)capacity / batteryDefault.Capacity, 1)
                                         : 1;

                // Example: a model charge current of 17 with battery_extend 2 gives 34, while 63
                // times 2 gives 126, which is cut to 85.
                ChargeMaxCurrent = Math.Min(batteryDefault.ChargeMaxCurrent * battery_extend, 85);
                DischargeMaxCurrent = Math.Min(batteryDefault.DischargeMaxCurrent * battery_extend, 100);
            }
            else
            {
                // Math.Max keeps at least one model's capacity: model 48 with units 3 gives 144,
                // and units 0 gives 48.
                Capacity = Math.Max(batteryDefault.Capacity * units, batteryDefault.Capacity);
                ChargeMaxCurrent = Math.Min(batteryDefault.ChargeMaxCurrent, 85);
                DischargeMaxCurrent = Math.Min(batteryDefault.DischargeMaxCurrent, 100);
            }
            
            ChargeMaxVoltage = batteryDefault.ChargeMaxVoltage;
            DischargeMinVoltage = batteryDefault.DischargeMinVoltage;
            MinimumSoC = batteryDefault.MinimumSoC;
            FloatVoltage = batteryDefault.FloatVoltage;
            FloatCurrent = batteryDefault.FloatCurrent;
            FloatTimeInMinutes = batteryDefault.FloatTimeInMinutes;
        }
    }
}
