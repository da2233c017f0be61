using System;
/// <summary>
/// Tests that the integer is within a range, inclusive, exclusive
/// <para>Test Category: Math</para>
/// @Tags Validation
/// </summary>
public class IntRangeValidator : DataValidatorAttribute
{
	/// <summary>
	/// The default range accepts any integer that is not negative.
	/// </summary>
	public int Min = 0;
	public int Max = int.MaxValue;

	public IntRangeValidator(int min = 0, int max = int.MaxValue)
	{
		this.Min = min;
		this.Max = max;
	}
}
