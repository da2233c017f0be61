#region

using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

#endregion

[PreserveAttribute(AllMembers = true)]
// waits until the specified expression is true, useful for verifying a dobbers existence before allowing play
public class WaitForExpressionAction : SVProtoActionController
{
    private ProtoExpression expressionToWaitFor;

    public WaitForExpressionAction (SVProtoAction data): base(data)
    {
        expressionToWaitFor = data.expression;
    }

    public override void Update()
    {
        // An empty expression completes on the first update; otherwise this is polled every
        // update, and a failed evaluation counts as false and keeps waiting.
        if (expressionToWaitFor.IsNullOrEmpty() || expressionToWaitFor.EvaluateOrDefault(false))
        {
            _isComplete = true;
        }
    }
}
