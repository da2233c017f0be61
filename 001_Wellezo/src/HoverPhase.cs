/// <summary>
/// Hover phases: None (0), Enter (1), Exit (2).
/// </summary>
public enum HoverPhase
{
    None,
    Enter,
    Exit
}
