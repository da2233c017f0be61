/*
 * Same values as LoadError: None is 1, failures are negative, and 0 is unnamed.
 */
namespace Wellezo.Core.ZLogger
{
	public enum ZLoggerLoadError
	{
		None = 1,
		Unknown = -1,
		NotFound = -2,
		InvalidFormat = -3
	}
}
