using System;

namespace Wellezo.Metrics.UserAcquisition
{
	/// <summary>
	/// Do not directly change the contents of this enum.  Use Wellezo.Core.Util.Snid instead to maintain consistency.
	/// </summary>
	public enum RegistrationMethod
	{
        Facebook = global::Wellezo.Core.Util.Snid.Facebook,
        Twitter = global::Wellezo.Core.Util.Snid.Twitter,
        Wellezo = global::Wellezo.Core.Util.Snid.Wellezo,
        Email = global::Wellezo.Core.Util.Snid.Email,
        /// <summary>
        /// Google and GooglePlay both equal Snid.GooglePlus, value 21.
        /// </summary>
        [Obsolete("Use Snid.GooglePlay instead.")] Google = GooglePlay,  // Deprecated on 2016-01-25
        GooglePlay = global::Wellezo.Core.Util.Snid.GooglePlus,
        Anonymous = global::Wellezo.Core.Util.Snid.Anonymous,
        WindowsPhone = global::Wellezo.Core.Util.Snid.WindowsPhone,
        /// <summary>
        /// GameCenter equals AppleGameCenter, value 36.
        /// </summary>
        [Obsolete("Use Snid.AppleGameCenter instead.")] GameCenter = AppleGameCenter,  // Deprecated on 2016-01-25
        AppleGameCenter = global::Wellezo.Core.Util.Snid.AppleGameCenter,
	    Steam = global::Wellezo.Core.Util.Snid.Steam,
        AmazonGameCircle = global::Wellezo.Core.Util.Snid.AmazonGameCircle,
	    WellezoWithFriends = global::Wellezo.Core.Util.Snid.WellezoWithFriends,
	}
}
