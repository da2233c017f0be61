/// <summary>
/// Single overflow action, so a default-initialized value is always WaterAll (0).
/// </summary>
public enum BoostResourceOverflowActions
{
    WaterAll
}
