/*
 * Tracker environment; Sandbox is 0 and the default value.
 */
namespace Wellezo.Metrics.UserAcquisition
{
	public enum TrackerEnvironment
	{
		Sandbox,
		Production
	}
}
