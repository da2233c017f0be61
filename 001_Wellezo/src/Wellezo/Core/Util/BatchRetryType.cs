/*
 * Retry choice reported by a batch job callback; None is 0 and the default.
 */
namespace Wellezo.Core.Util
{
	public enum BatchRetryType
	{
		None,
		CountedRetry,
		UncountedRetry
	}
}
