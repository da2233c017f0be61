/// <summary>
/// Cell fill states, where the suffixed members refine Default and Fulfilled.
/// </summary>
public enum CellContentState
{
    Default,
    Default_HasItems,
    Fulfilled,
    Fulfilled_Help
}
