namespace Wellezo.Core.Platform
{
	/// <summary>
	/// Values are fixed ids exchanged with the server, so members are not in numeric order; never
	/// renumber an existing member.
	/// </summary>
	public enum ClientId
	{
		// DON'T USE ZERO AS THE VALUE OF ANY OF OUR ENUMS!
		// However, we can't guarantee that the server will not send us a 0 value for something in the future.
		// Because of that, we use this for our "unknown" value
		Unknown = -1,

		// Web Mobile
		Web = 1,
		
		// Native mobile
		iPhone = 2,
		/// <summary>
		/// Ids are not contiguous: iPad is 25 while iPhone is 2.
		/// </summary>
		iPad = 25,
		AndroidPhone = 3,
		AndroidTablet = 13,
		Kindle = 24,

        PC = 273,
        MAC = 274,
        
	    WP8 = 26,
	    Metro = 27,
	    /// <summary>
	    /// Not present in the Core.Util copy of ClientId; converting to that enum by value leaves
	    /// 438 and 439 unnamed.
	    /// </summary>
	    WebGLFacebook = 438,
        NoValue = 439,
	}
}
