namespace Wellezo.Core.Util
{
	/// <summary>
	/// Older copy without WebGLFacebook and NoValue; the values that are shared must stay equal to
	/// Core.Platform.ClientId.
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
		iPad = 25,
		AndroidPhone = 3,
		AndroidTablet = 13,
		Kindle = 24,

        PC = 273,
        MAC = 274,
	    WP8 = 26,
	    Metro = 27
	}
}
