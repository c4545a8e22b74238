/*
 * Four reasons an ad click can fail, numbered from 0.
 */
namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid = 0,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
