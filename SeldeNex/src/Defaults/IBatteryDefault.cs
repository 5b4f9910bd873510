namespace SeldeNex.Defaults
{
    /// <summary>
    /// Default charge, discharge and float limits of a battery.
    /// </summary>
    public interface IBatteryDefault
    {
        double ChargeMaxVoltage { get; }
        double ChargeMaxCurrent { get; }
        double DischargeMinVoltage { get; }
        double DischargeMaxCurrent { get; }
        double FloatVoltage { get; }
        double FloatCurrent { get; }
        int MinimumSoC { get; }
        int FloatTimeInMinutes { get; }
        int Capacity { get; }
    }
}
