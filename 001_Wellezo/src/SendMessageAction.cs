/*
 * Sends a Unity message, with an optional string argument, to a scene object named by param1. The
 * message goes out on start, or on a force-complete that arrives before the action started.
 */
using UnityEngine;

[PreserveAttribute(AllMembers = true)]
public class SendMessageAction : SVProtoActionController
{
	public string gameObjectName;
	public string message;
	public string parameter;
	
	public SendMessageAction(SVProtoAction data) : base(data)
	{
		gameObjectName = data.param1;
		message = data.param2;
		parameter = data.param3;
	}

	public override void Start()
	{
		FindAndSend();
		_isComplete = true;
	}

	public override void ForceComplete()
	{
		base.ForceComplete();
		// Skipped if the action already started, because Start has sent the message by then.
		if(!_hasStarted) FindAndSend();
	}
	
	private void FindAndSend()
	{
		// Tries the bare name, then Unity's "(Clone)" suffix, then a "Construction_" prefix; for
		// example "Mill" falls back to "Mill(Clone)" and then "Construction_Mill".
		GameObject targetObject = GameActionUtils.FindObjectByName(gameObjectName);
		if( targetObject == null )
		{
			targetObject = GameActionUtils.FindObjectByName(gameObjectName+"(Clone)");
		}
		if( targetObject == null )
		{
			targetObject = GameActionUtils.FindObjectByName("Construction_" + gameObjectName);
		}
		if( targetObject != null )
		{
			// A null or empty parameter uses the overload without an argument.
			if(string.IsNullOrEmpty(parameter))
			{
				targetObject.SendMessage(message);
			}
			else
			{
				targetObject.SendMessage(message, parameter);
			}
		}
		else
		{
			// A missing target is only logged, and Start still marks the action complete.
			GameProtoActions.LogError("SendMessageAction could not find target game object: " + gameObjectName);
			return;
		}
	}
}
