using System;

namespace Wellezo.Core.Util
{
    /// <summary>
    /// Enumerates the known Snid mappings.
    /// </summary>
    public enum Snid
    {
        // ZBC standardized mappings
        Facebook = 1,
        /// <summary>
        /// Values are fixed network ids and must not be renumbered; RegistrationMethod copies them.
        /// </summary>
        Twitter = 13,
        Wellezo = 18,
        Email = 19,
        GooglePlus = 21,
        GoogleGames = 39,
        Anonymous = 24,
        WindowsPhone = 33,
        AppleGameCenter = 36,
        Steam = 37,

        AmazonGameCircle = 38,
        EmailLogin = 40,

        /// <summary>
        /// Obsolete aliases share value 21 with GooglePlus, so converting 21 to a string may give
        /// any one of these names.
        /// </summary>
        [Obsolete("Use Snid.GooglePlus instead.")]
        GooglePlay = 21,  // Deprecated on 2016-06-01

        [Obsolete("Use Snid.GooglePlus instead.")]
        Google = 21,  // Deprecated on 2016-01-25

        /// <summary>
        /// Same value as AppleGameCenter; compares equal to it.
        /// </summary>
        [Obsolete("Use Snid.AppleGameCenter instead.")]
        GameCenter = 36, // Deprecated on 2016-01-25

        // ZBC while in transition
        WellezoLogin = EmailLogin,

        // ZBC account drafts not yet transitioned to standardized mappings
        WellezoWithFriends = 104,
        /// <summary>
        /// Id 47 sits between the standard values; check for clashes before adding new members.
        /// </summary>
        WellezoAccountDraft6 = 47,
    }
}
