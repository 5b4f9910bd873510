/*
 * Carries two settable string properties, S and P, with no logic.
 */
namespace Mobile.Services.BleOnboarding
{
	public class WifiConnectionRequestDto 
	{
        public string S { get; set; }
        public string P { get; set; }
    }
}
