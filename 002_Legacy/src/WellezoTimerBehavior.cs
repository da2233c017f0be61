/*
 * Runs a callback once after a delay in seconds, through a coroutine started on this component.
 */
using UnityEngine;
using System.Collections;
using System;

internal class WellezoTimerBehavior : MonoBehaviour
{
    public void StartTimer(float delay, Action callback)
    {
        StartCoroutine(DoTimer(delay, callback));
    }

    private IEnumerator DoTimer(float delay, Action callback)
    {
        // WaitForSeconds counts scaled game time, so Time.timeScale stretches or pauses the delay.
        yield return new WaitForSeconds(delay);
        callback();
    }
}
