/*
 * Package name and version as constants, which the compiler copies into every caller.
 */
#pragma warning disable 1591

namespace Wellezo.Payments.IAP 
{
    public static class PackageInfo 
	{
		public const string PackageName = @"Wellezo.Payments.IAP";
		public const string PackageVersion = @"1.14.5";
	}
}
