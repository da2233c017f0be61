/// <summary>
/// Three buff effects a bonus can apply, valued 0 to 2.
/// </summary>
public enum BuffFeature
{
    BonusCoins,
    GrowTime,
    BonusOutput
}
