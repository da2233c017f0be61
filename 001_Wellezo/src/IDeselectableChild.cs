/// <summary>
/// Child element that can be told to deselect itself.
/// </summary>
public interface IDeselectableChild
{
    void Deselect();
}
