/*
 * Levels rise from Verbose at 1 to Assert at 6, so 0 has no name.
 */
namespace Wellezo.Metrics.UserAcquisition
{
	public enum TrackerLogLevel
	{
		Verbose = 1,
		Debug,
		Info,
		Warning,
		Error,
		Assert
	}
}
