/*
 * Package name and version as constants, which the compiler copies into every caller.
 */
#pragma warning disable 1591

namespace Wellezo.Dravalin.Services.Log 
{
    public static class PackageInfo 
	{
		public const string PackageName = @"Wellezo.Dravalin.Services.Log";
		public const string PackageVersion = @"1.0.25";
	}
}
