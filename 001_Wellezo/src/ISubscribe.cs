/*
 * Defines a pair of methods to subscribe to and unsubscribe from events.
 */
using UnityEngine;

public interface ISubscribe
{
    void SubscribeToEvents();
    void UnsubscribeFromEvents();

}
