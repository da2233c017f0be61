/*
 * Package name and version as constants, which the compiler copies into every caller.
 */
#pragma warning disable 1591

namespace Wellezo.Metrics.Analytics 
{
    public static class PackageInfo 
	{
		public const string PackageName = @"Wellezo.Metrics.Analytics";
		public const string PackageVersion = @"0.9.1";
	}
}
