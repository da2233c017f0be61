/// <summary>
/// Custom late-update hook with methods to register and unregister for it.
/// </summary>
public interface ICustomLateUpdate
{
    void CustomLateUpdate();
    void RegisterForLateUpdate();
    void UnregisterForLateUpdate();
}
