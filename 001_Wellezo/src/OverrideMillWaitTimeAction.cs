/// <summary>
/// Overrides the wait time of a mill or object-wait stage that starts under a named game object.
/// Start subscribes one handler to each stage type's ObjectWaitStarted event and completes at once.
/// Each handler sets WaitTimeOverride when the stage's transform is the named object or one of its
/// descendants, then unsubscribes itself. ForceComplete also unsubscribes both handlers.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class OverrideMillWaitTimeAction : SVProtoActionController
{
	public string gameObjectName;

	public int newWaitTimeSeconds;

	public OverrideMillWaitTimeAction(SVProtoAction data) : base(data)
	{
		gameObjectName = data.param1;
		newWaitTimeSeconds = GetInt(data.param2);
	}

	public override void Start()
	{
		MillStage.ObjectWaitStarted += ObjectWaitStartedHandler;
		ObjectWaitStage.ObjectWaitStarted += ObjectWaitStartedHandler;

		_isComplete = true;
	}

	public override void ForceComplete()
	{
		base.ForceComplete();
		MillStage.ObjectWaitStarted -= ObjectWaitStartedHandler;
		ObjectWaitStage.ObjectWaitStarted -= ObjectWaitStartedHandler;
	}

	private void ObjectWaitStartedHandler(MillStage stage, string itemId)
	{
		UnityEngine.GameObject gameObject = GameActionUtils.FindObjectByName(gameObjectName);

		if (gameObject != null && stage.transform.IsChildOf(gameObject.transform))
		{
			stage.WaitTimeOverride = newWaitTimeSeconds;
		}

		// Unsubscribes even when the stage did not match, so only the first MillStage to start
		// after Start is ever checked.
		MillStage.ObjectWaitStarted -= ObjectWaitStartedHandler;
	}

	private void ObjectWaitStartedHandler(ObjectWaitStage stage, string itemId)
	{
		UnityEngine.GameObject gameObject = GameActionUtils.FindObjectByName(gameObjectName);

		if (gameObject != null && stage.transform.IsChildOf(gameObject.transform))
		{
			stage.WaitTimeOverride = newWaitTimeSeconds;
		}

		// As with MillStage, only the first ObjectWaitStage to start is checked, whether or not it
		// matched.
		ObjectWaitStage.ObjectWaitStarted -= ObjectWaitStartedHandler;
	}
}
