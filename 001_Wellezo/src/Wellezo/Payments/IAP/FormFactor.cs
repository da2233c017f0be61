namespace Wellezo.Payments.IAP
{
    /// <summary>
    /// Physical device form factor.
    /// </summary>
    public enum FormFactor
    {
        /// <summary>Device is a phone.</summary>
        Phone,
        /// <summary>Device is tablet.</summary>
        Tablet,
        /// <summary>
        /// Device can run apps for either phones or tablets
        /// (iOS terminology).
        /// </summary>
        Universal,
        /// <summary>Unknown device.</summary>
        Unknown,
    }
}
