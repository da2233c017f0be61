/// <summary>
/// <para>This validator is used for fields of ProtoExpression that are expected to resolve to numbers</para>
/// 
/// <para>This validator cannot validate full values of correctness like FloatRangeValidator could but it can at least
/// test that the expression can evaluate </para>.
/// <para>@Tags Validation</para>
/// </summary>
public class ExpressionFloatRangeValidator : FloatRangeValidator
{
	/// <summary>
	/// The value assumed when the expression cannot be evaluated in the editor.
	/// </summary>
	public float DefaultValue = 0f;

	public ExpressionFloatRangeValidator(float min = 0f, float max = float.MaxValue, float defaultValue = 0f) : base(min, max)
	{
		DefaultValue = defaultValue;
	}
}
