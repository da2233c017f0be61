/// <summary>
/// Evaluation that never throws: an absent expression, or one that can't be parsed or evaluated,
/// gives the default.
/// </summary>
public static class ProtoExpressionExtensions
{
	public static T EvaluateOrDefault<T>(this ProtoExpression expression, T defaultValue, ProtoExpressionEvalContext context = null)
	{
		if (expression == null || string.IsNullOrEmpty(expression.expression))
		{
			return defaultValue;
		}
		try
		{
			return ProtoExpression.ConvertTo(expression.Evaluate(context), defaultValue);
		}
		catch (System.Exception)
		{
			return defaultValue;
		}
	}
}
