/// <summary>
/// <para>This validator is used for fields of ProtoExpression that are expected to resolve to numbers</para>
/// 
/// <para>This validator cannot validate full values of correctness like IntRangeValidator could but it can at least
/// test that the expression can evaluate</para>.
/// @Tags Validation
/// </summary>
public class ExpressionIntRangeValidator : IntRangeValidator
{
	/// <summary>
	/// The value assumed when the expression cannot be evaluated in the editor.
	/// </summary>
	public int DefaultValue = 0;

	public ExpressionIntRangeValidator(int min = 0, int max = int.MaxValue, int defaultValue = 0) : base(min, max)
	{
		DefaultValue = defaultValue;
	}
}
