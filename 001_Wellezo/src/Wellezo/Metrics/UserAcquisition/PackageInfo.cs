/*
 * Package name and version as constants, which the compiler copies into every caller.
 */
#pragma warning disable 1591

namespace Wellezo.Metrics.UserAcquisition 
{
    public static class PackageInfo 
	{
		public const string PackageName = @"Wellezo.Metrics.UserAcquisition";
		public const string PackageVersion = @"2.8.0";
	}
}
