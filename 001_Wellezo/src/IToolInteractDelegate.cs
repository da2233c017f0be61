/// <summary>
/// Defines a handler told of an interaction with a named tool, returning a bool.
/// </summary>
public interface IToolInteractDelegate
{
    bool OnInteract(string tool);
}
