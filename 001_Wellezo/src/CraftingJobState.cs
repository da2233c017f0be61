/// <summary>
/// Crafting job lifecycle in order: Idle (0), Working (1), Done (2).
/// </summary>
public enum CraftingJobState
{
    Idle,
    Working,
    Done
}
