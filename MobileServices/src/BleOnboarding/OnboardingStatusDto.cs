/*
 * Carries one settable StatusCode of the response-types type, with no logic.
 */
namespace Mobile.Services.BleOnboarding
{
	public class OnboardingStatusDto 
	{
		public QuanotiaBluetoothResponseTypes StatusCode { get;set; }
    }
}
