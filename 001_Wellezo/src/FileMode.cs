/// <summary>
/// File open modes valued 1 to 6; no member has 0, the default value.
/// </summary>
public enum FileMode
{    
    CreateNew       = 1,
    Create          = 2,
    Open            = 3,
    OpenOrCreate    = 4,
    Truncate        = 5,
    Append          = 6,
}
