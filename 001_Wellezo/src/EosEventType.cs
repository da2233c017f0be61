/// <summary>
/// Two event kinds, View (0) and Result (1).
/// </summary>
public enum EosEventType
{
    View,
    Result
}
