/*
 * Package name and version as constants, which the compiler copies into every caller.
 */
#pragma warning disable 1591

namespace Wellezo.Core.Tasks 
{
    public static class PackageInfo 
	{
		public const string PackageName = @"Wellezo.Core.Tasks";
		public const string PackageVersion = @"1.0.18";
	}
}
