/*
 * Defines callbacks for a child being added or removed, each given the messenger.
 */
using UnityEngine;

public interface IReparentedChildListener {
    void OnChildAdded(ReparentMessenger messenger);
    void OnChildRemoved(ReparentMessenger messenger);
}
