namespace Wellezo.Dravalin.Services.Zoom
{
    /// <summary>
    /// Stores information about the current package
    /// </summary>
    public static class PackageInfo
    {
        /// <summary>
        /// The current version of the Package
        /// </summary>
        public const string PackageVersion = "1.1.9";
        
        #pragma warning disable 1591
        /// <summary>
        /// Being a const, this string is copied into assemblies that reference it, so changing it
        /// requires rebuilding them; keep it matching the namespace.
        /// </summary>
        public const string PackageName = "Wellezo.Dravalin.Services.Zoom";
        #pragma warning restore 1591
    }
}
