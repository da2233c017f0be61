/// <summary>
/// Three boost groups, valued 0 to 2, with Weather as the default.
/// </summary>
public enum BoostCategory
{
    Weather,
    Other,
    Transient
}
