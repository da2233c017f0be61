/// <summary>
/// @Tags Group
/// </summary>
public class ProtoExpressionValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker for fields of type ProtoExpression.
	/// </summary>
	public ProtoExpressionValidator() { }
}
