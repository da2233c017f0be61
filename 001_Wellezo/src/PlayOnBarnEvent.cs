/*
 * Plays barn animation clips in response to a static event that any code can raise through
 * RaiseBarnEvent. Every live instance subscribes in Awake and unsubscribes in OnDestroy, so one
 * raise reaches all of them. When an idle clip is set, Update cross-fades back to it whenever the
 * target stops playing.
 */
using System;
using UnityEngine;

public class PlayOnBarnEvent : MonoBehaviour {

	public Animation target;

    public AnimationClip idleAnim;
    public AnimationClip openAnim;
    public AnimationClip closeAnim;
    public AnimationClip dooberCollectAnim;

    private EventComponent bakeInstanceEvent;

    public enum EventID
    {
        OpenBarn = 0,
        CloseBarn,
		DooberCollect,
    }

    static event Action<EventID> OnBarnEvent;


    public static void RaiseBarnEvent(EventID evt)
    {
        if (OnBarnEvent != null)
        {
            OnBarnEvent(evt);
        }
    }

    public void Awake()
    {
        OnBarnEvent += BarnEventHandler;
        bakeInstanceEvent = GetComponent<EventComponent>();
    }

    public void OnDestroy()
    {
        OnBarnEvent -= BarnEventHandler;
    }

	private void BarnEventHandler(EventID evt)
	{
		AnimationClip clip = null;
		switch (evt)
		{
		case EventID.OpenBarn:
			clip = openAnim;
			break;
		case EventID.CloseBarn:
			clip = closeAnim;
			break;
		case EventID.DooberCollect:
			clip = dooberCollectAnim;
			break;
		}

		if (target != null && clip != null)
		{
            // The animation-begin event is fired to this object's EventComponent only when no idle
            // clip is set.
            if(bakeInstanceEvent != null && idleAnim == null)
            {
                FVAnimationEvent ev = FVAnimationEvent.CreateEvent("FVAnimationEvent_AnimationBegin", 2f);
                bakeInstanceEvent.FireEvent(ev);
            }
			target.CrossFade(clip.name);
		}
		
	}

    void Update()
    {
        if(target != null && !target.isPlaying && idleAnim != null)
        {
            target.CrossFade(idleAnim.name);
        }
    }
}
