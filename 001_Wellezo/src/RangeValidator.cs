using System;
/// <summary>
/// <para>Tests the expression to see if it's within a range</para>
/// 
/// <para>This should NOT be used for expressions that resolve to one from a small handful of values.
/// Use a different attribute for those cases.</para>
/// </summary>
public class RangeValidator : DataValidatorAttribute
{
	/// <summary>
	/// Chooses whether Min and Max are treated as float or as int.
	/// </summary>
	public enum RangeType
	{
		floatType,
		intType
	}

	bool shouldTestMinMax = false;
	public object Min;
	public object Max;
	public RangeType Type;

	public RangeValidator(RangeType type)
	{
		this.Type = type;
	}

	/// <summary>
	/// Only this constructor turns on the min and max test. With the type-only constructor, the
	/// bounds are not checked.
	/// </summary>
	public RangeValidator(RangeType type, object min, object max) : this(type)
	{
		Min = min;
		Max = max;
		shouldTestMinMax = true;
	}
}
