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

	/// <summary>The value as it comes (null where it can't be evaluated), for callers that only want its side effects or any type.</summary>
	public static object EvaluateOrDefault(this ProtoExpression expression, object defaultValue, ProtoExpressionEvalContext context = null)
	{
		return EvaluateOrDefault<object>(expression, defaultValue, context);
	}

	public static bool IsNullOrEmpty(this ProtoExpression expression)
	{
		return expression == null || string.IsNullOrEmpty(expression.expression);
	}
}
