/// <summary>
/// Tests that the float field is within a certain range, inclusive
/// <para>@Tags Validation</para>
/// </summary>
public class FloatRangeValidator : DataValidatorAttribute
{
	/// <summary>
	/// The range includes both ends. By default it accepts any value that is not negative.
	/// </summary>
	public float Min = 0f;
	public float Max = float.MaxValue;

	public FloatRangeValidator(float min = 0f, float max = float.MaxValue)
	{
		this.Min = min;
		this.Max = max;
	}
}
