/*
 * Holds a duration in seconds and a cost, plus an old cost, a discount and a state that only the
 * five-argument constructor sets. ParseMultiple hands this type and the ";" and "," separators to
 * ObjectValueParser and casts each returned object back to this type. Parse fills only the
 * duration and the cost, so parsed options keep the default RegularHire state and a zero old cost
 * and discount.
 */
using System;

public class HirableForagerHireOption : IValueParser
{

	public int DurationSeconds;

	public int Cost;

	public HirableForagerHireOptionState State = HirableForagerHireOptionState.RegularHire;

	public int OldCost;

	public int Discount;

	public HirableForagerHireOption()
	{
	}

	public HirableForagerHireOption(int inDuration, int inCost, int inOldCost, int inDiscount, HirableForagerHireOptionState inState)
	{
		DurationSeconds = inDuration;
		Cost = inCost;
		OldCost = inOldCost;
		Discount = inDiscount;
		State = inState;
	}

	public static HirableForagerHireOption[] ParseMultiple(string unparsedHireOptions)
	{
		object[] parsedOptions = ObjectValueParser.Parse(typeof(HirableForagerHireOption), unparsedHireOptions, ";", ",");
		return Array.ConvertAll<object, HirableForagerHireOption>(parsedOptions, item => (HirableForagerHireOption)item);
	}

	/// <summary>
	/// Expects exactly two fields, duration first and then cost. int.TryParse writes 0 on failure,
	/// so a false return can still leave DurationSeconds or Cost overwritten.
	/// </summary>
	public bool Parse(string[] unparsedValues)
	{
		if (unparsedValues.Length != 2)
		{
			return false;
		}
		if (int.TryParse(unparsedValues[0], out DurationSeconds))
		{
			if (int.TryParse(unparsedValues[1], out Cost))
			{
				return true;
			}
		}
		return false;
	}
}
