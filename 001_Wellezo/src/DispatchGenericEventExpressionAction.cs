/// <summary>
/// Raises the generic quest event named by param1 when started, but only if that name is non-empty
/// and the expression evaluates true, then completes immediately.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class DispatchGenericEventExpressionAction : SVProtoActionController
{
	public ProtoExpression expression;
	public string additionalInfo;
	
	public DispatchGenericEventExpressionAction(SVProtoAction data) : base(data)
	{
		expression = data.expression;
		additionalInfo = data.param1;
	}
	
	public override void Start()
	{
		if (!string.IsNullOrEmpty(additionalInfo) && expression.EvaluateOrDefault(false))
		{
			QuestHooks.RaiseGenericQuestEvent(additionalInfo);
		}
		_isComplete = true;
	}
}
