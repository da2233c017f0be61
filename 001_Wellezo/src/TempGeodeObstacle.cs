/*
 * Instead of destroying at once, it tells listeners the state changed and starts a timed check
 * that removes the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 破壊する操作を行うとReady状態に戻り、7秒後もReadyのままなら消滅する.
public class TempGeodeObstacle : RemovableObstacle
{
    public override void destroyObject()
    {
        _currentState = GeodeState.Ready;
        NotifyPropertyChanged("getGeodeState");
        StartCoroutine(destroyTempgeode(7f));
    }

    IEnumerator destroyTempgeode(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Unity's null check skips objects destroyed during the wait, and any state other than
        // Ready keeps the object alive.
        if (this != null && _currentState == GeodeState.Ready)
        {
            Destroy(this.gameObject);
        }
    }
}
