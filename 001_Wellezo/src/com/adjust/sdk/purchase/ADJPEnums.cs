/*
 * Serializable enums for purchase verification: log levels numbered 1 to 6 rising in severity, two
 * environments and four verification states.
 */
namespace com.adjust.sdk.purchase
{
	[System.Serializable]
	public enum ADJPLogLevel
	{
		Verbose = 1,
		Debug = 2,
		Info = 3,
		Warn = 4,
		Error = 5,
		Assert = 6
	}

	[System.Serializable]
	public enum ADJPEnvironment
	{
		Sandbox,
		Production
	}

	[System.Serializable]
	public enum ADJPVerificationState
	{
		ADJPVerificationStatePassed,
		ADJPVerificationStateFailed,
		ADJPVerificationStateUnknown,
		ADJPVerificationStateNotVerified
	}
}
