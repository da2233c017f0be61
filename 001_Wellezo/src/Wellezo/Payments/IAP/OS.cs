namespace Wellezo.Payments.IAP
{
    /// <summary>
    /// OS type for the IAP source being used.
    /// </summary>
    public enum OS
    {
        /// <summary>
        /// Device is iOS.
        /// </summary>
        IOS,

        /// <summary>
        /// Device is Android.
        /// </summary>
        Android,

        /// <summary>
        /// For Web payments: websites, HTML5, Unity WebPlayer, etc.
        /// </summary>
        Web,

        /// <summary>
        /// Windows 8
        /// </summary>
        Windows,

        /// <summary>
        /// Unknown device.
        /// </summary>
        Unknown,
    }
}
