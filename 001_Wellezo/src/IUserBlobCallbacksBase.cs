/// <summary>
/// Base for blob save callbacks.
/// </summary>
public interface IUserBlobCallbacksBase 
{
    void Awake(); // NOTE: will possibly be called more than once if DontDestroy is false
}
