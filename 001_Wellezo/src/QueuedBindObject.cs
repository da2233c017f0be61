/// <summary>
/// Holds a binder together with its bind duration, its delay and a flag for skipping the bind.
/// </summary>
public struct QueuedBindObject
{
    public UIBinderBase Binder;
    public float BindDuration;
    public float BindDelay;
    public bool SkipBind;
}
