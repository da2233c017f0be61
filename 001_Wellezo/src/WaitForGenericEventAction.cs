/*
 * Completes when a static generic event is raised with a matching id. Every started instance
 * subscribes, and all of them share that one event.
 */
using System;
using UnityEngine;

[PreserveAttribute(AllMembers = true)]
public class WaitForGenericEventAction : SVProtoActionController
{
	public string eventId;
	
	public WaitForGenericEventAction(SVProtoAction data) : base(data)
	{
		this.eventId = data.param1;
	}
	
	private static event Action<string> GenericEvent;

	public static void RaiseGenericEvent(string eventId)
	{
		// Null when no action is currently subscribed.
		if( GenericEvent != null )
		{
			GenericEvent(eventId);
		}
	}

	public override void Start()
	{
		GenericEvent += OnGenericEvent;
	}

	private void OnGenericEvent(string p_eventId)
	{
		if (this.eventId == p_eventId)
		{
			// Unsubscribes on a match so the finished action stops receiving events and is no
			// longer held by the static event.
			GenericEvent -= OnGenericEvent;
			_isComplete = true;
		}
	}
}
