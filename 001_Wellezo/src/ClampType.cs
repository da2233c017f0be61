/// <summary>
/// None is 0, so an unset ClampType disables clamping.
/// </summary>
public enum ClampType
{
    None, // do not clamp at all
    IsoWorld, // clamp to iso world bounds
    Manual // clamp to whatever bounds are defined
}
