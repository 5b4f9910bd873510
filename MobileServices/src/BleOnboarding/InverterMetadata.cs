/*
 * Plain data holder pairing a ROSSVersion string with an integer BleProtocolVersion.
 */
namespace Mobile.Services.BleOnboarding
{
    public class InverterMetadata
	{
	    public string ROSSVersion { get; set; }
	    public int BleProtocolVersion { get; set; }
    }
}
