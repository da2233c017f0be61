namespace Wellezo.Core.Platform
{
	/// <summary>
	/// A terse representation of the identity of various platforms and native environments in which our games
	/// operate.
	/// </summary>
	public enum Platform
	{
		/// <summary>
		/// iOS takes zero, so a default-initialised value reads as iOS rather than Unknown.
		/// </summary>
		iOS,
		Android,
        Amazon,
        Windows,
		Web,
        Editor,
		Unknown,
        NoValue
	}
}
