/*
 * Raises a generic quest event, named by param1, through QuestHooks on start. The action then
 * completes at once, even when the name is empty and nothing is sent.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

[PreserveAttribute (AllMembers = true)]
// Raise an event to quests
public class DispatchGenericEventAction : SVProtoActionController
{
	public string additionalInfo;
	public string[] eventParams;

	public DispatchGenericEventAction (SVProtoAction data) : base (data)
	{
		additionalInfo = data.param1;
		// param1 is used twice: as the event name and as the first entry of the parameter array.
		eventParams = new string[] {data.param1, data.param2, data.param3};
	}

	public override void Start()
	{
		if (!string.IsNullOrEmpty(additionalInfo))
		{
			QuestHooks.RaiseGenericQuestEvent(additionalInfo, eventParams);
		}
		this._isComplete = true;
	}
}
