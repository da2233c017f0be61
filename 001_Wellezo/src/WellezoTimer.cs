/*
 * Runs a callback after a delay by adding a coroutine component to one lazily created GameObject
 * that all calls share.
 */
using UnityEngine;
using System.Collections;

internal class WellezoTimer
{
	private static GameObject go;
	
	public static void CallLater(float delay, System.Action callback)
	{
		// Unity's null check also treats a destroyed object as null, so a destroyed holder is
		// recreated here.
		if(go == null) go = new GameObject("WellezoTimer");
		WellezoTimerBehavior script = go.AddComponent<WellezoTimerBehavior>();
		script.StartTimer(delay, callback);
		
	}
}

internal class WellezoTimerBehavior : MonoBehaviour
{ 
	public void StartTimer(float delay, System.Action callback)
	{
		StartCoroutine(DoTimer(delay, callback));
	}
		
	IEnumerator DoTimer(float delay, System.Action callback)
	{
		// WaitForSeconds counts scaled time, so a zero time scale holds the callback back.
		yield return new WaitForSeconds(delay);
		callback();
	}
}
