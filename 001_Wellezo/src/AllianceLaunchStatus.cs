/// <summary>
/// Three launch states for the alliance feature, valued 0, 1 and 2.
/// </summary>
public enum AllianceLaunchStatus
{
    HiddenForAppleCert,
    ShowComingSoonMessage,
    FeatureComplete
}
