/*
 * Package name and version as constants, which the compiler copies into every caller.
 */
#pragma warning disable 1591

namespace Wellezo.Core.Net 
{
    public static class PackageInfo 
	{
		public const string PackageName = @"Wellezo.Core.Net";
		public const string PackageVersion = @"1.1.31";
	}
}
