/*
 * Package name and version as constants, which the compiler copies into every caller.
 */
#pragma warning disable 1591

namespace Wellezo.Core.Platform 
{
    public static class PackageInfo 
	{
		public const string PackageName = @"Wellezo.Core.Platform";
		public const string PackageVersion = @"0.1.12";
	}
}
