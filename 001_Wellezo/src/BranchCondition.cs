/// <summary>
/// Item condition labels valued 0 to 8; OTHER is the default and NONE the last.
/// </summary>
public enum BranchCondition
{
    OTHER,
    NEW,
    GOOD,
    FAIR,
    POOR,
    USED,
    REFURBISHED,
    EXCELLENT,
    NONE
}
