using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Coroutine waits that can be stopped early by key; a cancel flag exists only while a wait with
/// that key is running.
/// </summary>
public class CancellableWaitForSeconds
{
    public static Dictionary<string, bool> cancelledKeys = new Dictionary<string, bool>();

    public static IEnumerator Wait(float waitSeconds, string cancelKey)
    {
        // Two waits sharing a key share one flag; the first to finish or be cancelled removes it,
        // and the other then runs out its time and can no longer be cancelled.
        if (!cancelledKeys.ContainsKey(cancelKey))
        {
            cancelledKeys.Add(cancelKey, false);
        }

        float elapsedSeconds = 0.0f;

        // Uses <=, so a zero wait still yields at least one frame.
        while (elapsedSeconds <= waitSeconds)
        {
            yield return new WaitForEndOfFrame();

            bool cancelled;
            if (cancelledKeys.TryGetValue(cancelKey, out cancelled) && cancelled)
            {
                break;
            }

            elapsedSeconds += Time.deltaTime;
        }

        if (cancelledKeys.ContainsKey(cancelKey))
        {
            cancelledKeys.Remove(cancelKey);
        }
    }

    /// <summary>
    /// Cancelling a key with no running wait does nothing; it is not remembered for a later Wait.
    /// </summary>
    public static void Cancel(string key)
    {
        if (cancelledKeys.ContainsKey(key))
        {
            cancelledKeys[key] = true;
        }
    }

}
