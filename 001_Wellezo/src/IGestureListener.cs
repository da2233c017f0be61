/// <summary>
/// If an IGestureListener is attached to a Gesture's gameObject, it will call an event
/// on this interface that the IGestureListener must implement.
/// </summary>
public interface IGestureListener
{
    /// <summary>
    /// returning true means you consumed the event and no further IGestureListeners
    /// attached to this object will be triggered.  If you wish for more IGestureListeners
    /// up the hierarchy of this object to fire as well, return false.
    /// </summary>
    bool HandleGesture(SVGestureEvent gesture);
}
