using System;
using UnityEngine;

/// <summary>Passes the animation events fired on its object to whoever listens.</summary>
public class EventComponent : MonoBehaviour
{
	public event Action<FVAnimationEvent> EventFired;

	public void FireEvent(FVAnimationEvent animationEvent)
	{
		if (EventFired != null)
		{
			EventFired(animationEvent);
		}
	}
}
