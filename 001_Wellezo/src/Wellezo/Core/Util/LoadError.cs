/*
 * Load outcome: None is 1 and failures are negative, so 0 has no name.
 */
namespace Wellezo.Core.Util
{
	public enum LoadError
	{
		None = 1,
		Unknown = -1,
		NotFound = -2,
		InvalidFormat = -3
	}
}
