/// <summary>
/// Hides the notification dialog on start unless the expression evaluates false. A force-complete
/// always hides it, even when Start skipped hiding.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class HideSpeechBubbleAction : SVProtoActionController
{
	public ProtoExpression expression;
	
	public HideSpeechBubbleAction(SVProtoAction data) : base(data)
	{
		expression = data.expression;
	}
	
	public override void Start()
	{
		if (!expression.EvaluateOrDefault(true))
		{
			_isComplete = true;
			return;
		}

		FTUENotifDialog.HideDialog();
		_isComplete = true;
	}

	public override void ForceComplete()
	{
		base.ForceComplete();
		FTUENotifDialog.HideDialog();
	}
}
