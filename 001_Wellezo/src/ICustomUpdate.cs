/// <summary>
/// Custom update hook extending IUpdateable, with methods to register and unregister it.
/// </summary>
public interface ICustomUpdate : IUpdateable
{
    void CustomUpdate();
    void RegisterForUpdate();
    void UnregisterForUpdate();
}
