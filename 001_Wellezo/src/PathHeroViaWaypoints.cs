using System;
using UnityEngine;
using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

[PreserveAttribute (AllMembers = true)]
//Starts an actor walking along the waypoint path of a specified game object, then marks the action as complete
public class PathHeroViaWaypoints : SVProtoActionController
{
	public string gameObjectName;
	public string characterName;

	public PathHeroViaWaypoints (SVProtoAction data) : base(data)
	{
		gameObjectName = data.param1;
		characterName = data.param2;
	}

	public override void Start()
	{
		GameObject target= GameActionUtils.FindObjectByName(gameObjectName);
		if(target == null)
		{
			// Returning before setting _isComplete leaves the action unfinished when the waypoint
			// object is missing.
			GameProtoActions.LogError("can't find target");
			return;
		}
		
		// Characters are looked up by their spawned visual clone name, so the second parameter is
		// the bare character name.
		GameObject character = GameActionUtils.FindObjectByName(characterName+"_visual(Clone)");
		if(character == null)
		{
			GameProtoActions.LogError("can't find hero visual");
			return;
		}
		WaypointPathController path = target.GetComponent<WaypointPathController>();
		// With no WaypointPathController on the target the action still completes without moving
		// anyone.
		if(path != null)
		{
			path.StartObjectPathing(character, null);
		}
		this._isComplete = true;
		return;
	}
}
