/*
 * The two states of a scan. Scanning is first, so it is the enum's default value.
 */
namespace Mobile.Services.BleOnboarding
{
    public enum ScanState
    {
        Scanning,
        Stopped
    }
}
