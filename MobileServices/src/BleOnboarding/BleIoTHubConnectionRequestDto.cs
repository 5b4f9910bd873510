/*
 * Carries two settable string properties, H and S, with no logic.
 */
namespace Mobile.Services.BleOnboarding
{
	public class BleIoTHubConnectionRequestDto 
	{
        public string H { get; set; }
        public string S { get; set; }
    }
}
