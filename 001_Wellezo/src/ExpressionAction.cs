/// <summary>
/// Evaluates the stored expression once when started, ignores the result, and marks the action
/// complete in the same call.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class ExpressionAction : SVProtoActionController
{
	public ProtoExpression expression;
	
	public ExpressionAction(SVProtoAction data) : base(data)
	{
		expression = data.expression;
	}
	
	public override void Start()
	{
		expression.EvaluateOrDefault(null);
		_isComplete = true;
	}
}
