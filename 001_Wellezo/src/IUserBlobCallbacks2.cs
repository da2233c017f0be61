/// <summary>
/// A component that keeps its state in the player's save: it is woken with Awake, asked for its
/// data when the game saves and handed that data back when the save is read.
/// </summary>
public interface IUserBlobCallbacks2 : IUserBlobCallbacksBase, IUserBlobCallbacksSimple
{
}
