/// <summary>
/// Listener notified when a placed entity is selected or deselected.
/// </summary>
public interface IEntityPlacementListener
{
    void OnSelect();
    void OnDeselect();
}
