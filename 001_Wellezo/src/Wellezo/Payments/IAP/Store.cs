namespace Wellezo.Payments.IAP
{
    /// <summary>
    /// Identifies the store to be used by IAP.
    /// </summary>
    public enum Store
    {
        /// <summary>iOS App Store.</summary>
        Apple,

        /// <summary>Google Play.</summary>
        GooglePlay,

        /// <summary>Amazon Apps</summary>
        Amazon,

        /// <summary>Facebook game</summary>
        Facebook,

        /// <summary>Windows 8</summary>
        Microsoft,

        /// <summary>Simulator in the Sandbox environment</summary>
        Simulator
    }
}
