/*
 * Status codes for Bluetooth onboarding responses, each with an explicit integer value.
 */
namespace Mobile.Services.BleOnboarding
{
    public enum QuanotiaBluetoothResponseTypes : int
    {
        None = 0,
        BluetoothClientConnected = 50,
        StatusSent = 150,
        OnboardInverterAttempt = 300,
        OnboardInverterFailed = 350,
        OnboardInverterSucceeded = 400,
        IoTConnectionAttempt = 500,
        IoTConnectionSucceeded = 600,
        /// <summary>
        /// Inverter failure (350) lies below inverter success (400), but IoT failure (700) lies
        /// above IoT success (600). Numeric order therefore doesn't follow outcome, so compare
        /// exact values.
        /// </summary>
        IoTConnectionFailed = 700
    }
}
