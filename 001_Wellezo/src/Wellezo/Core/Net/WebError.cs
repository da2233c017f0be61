/*
 * Web request outcomes: None is 1 and every failure is negative, so 0 is no member. Using
 * ConnectionLost gives an obsolete warning.
 */
namespace Wellezo.Core.Net
{
	public enum WebError
	{
		None = 1,
		UnknownError = -1,
		NoInternet = -2,
		NoDns = -3,
		Timeout = -4,
		[System.Obsolete("This has been replaced by NetworkingError, covering all low-level networking errors that occur even after retrying.")]
		ConnectionLost = -5,
		Status = -6,
		ProgressTimeout = -7,
		BadRequest = -8,
		SslError = -9,
		NetworkingError = -10,
		Canceled = -11
	}
}
