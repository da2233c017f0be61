using System;
using UnityEngine;

/// a simple Range class that is seriazable and can be used to set data risk resources.
/// @ingroup game

[Serializable]
public class Range<T> where T : struct, IComparable<T>
{
	/// <summary>
	/// A range built with the parameterless constructor has both ends set to default(T).
	/// </summary>
	private T _min;
	private T _max;

	public Range(T min, T max)
	{
		this._min = min;
		this._max = max;
	}

	public Range(Range<T> r) {
		this._min = r.Min;
		this._max = r.Max;
	}
	
	public Range() {
	}
		
	/**
	 * min value in the range.
	 */
	public T Min {
		get {
			return _min;
		}
	}

	/**
	 * max value in the range.
	 */
	public T Max {
		get {
			return _max;
		}
	}
	
	/**
	 * @return string of ranges
	 */
	public override string ToString() {
		return string.Format("{0},{1}", this.Min, this.Max);
	}

	/**
	 * @return whether range is valid with min <= max.
	 */
	public bool IsValid() {
		// A range is valid when Min is less than or equal to Max. The constructors do not enforce
		// this.
		return (this.Min.CompareTo(this.Max) <= 0);
	}

	/**
	 * @return whether range manages min <= val <= max.
	 */
	public bool IncludesValue(T val) {
		// Both ends are included. Example: the range 2,5 includes both 2 and 5.
		return (this.Min.CompareTo(val) <= 0) && (val.CompareTo(this.Max) <= 0);
	}

	/** Modifies max to add a floor. */
	public void ClampDownMax(T clamp) {
		// Lowers Max to the clamp value and also lowers Min if needed. Example: 2,8 clamped down
		// at 5 gives 2,5, and clamped down at 1 gives 1,1.
		if(clamp.CompareTo(this.Max) < 0) {
			this._max = clamp;
			// if range is completely below clamp roll min down to clamp.
			if(clamp.CompareTo(this.Min) < 0) {
				this._min = clamp;
			}
		}
	}

	/** Modifies min to add a ceiling. */
	public void ClampUpMin(T clamp) {
		// Raises Min to the clamp value and also raises Max if needed. Example: 2,8 clamped up at
		// 5 gives 5,8, and clamped up at 9 gives 9,9.
		if(this.Min.CompareTo(clamp) < 0) {
			this._min = clamp;
			// if range is completely above clamp roll max up to clamp.
			if(this.Max.CompareTo(clamp) < 0) {
				this._max = clamp;
			}
		}
	}

	/**
	 * @return whether value exists above the range.
	 */
	public bool HasValuesGreaterThan(T val) {
		return (val.CompareTo(this.Min) < 0) || (val.CompareTo(this.Max) < 0);
	}

	/**
	 * @return whether value exists below the range.
	 */
	public bool HasValuesLessThan(T val) {
		return (val.CompareTo(this.Min) > 0) || (val.CompareTo(this.Max) > 0);
	}

	public bool Equals(T val) {
		return val.Equals(this.Min) && val.Equals(this.Max);
	}

	/// <summary>
	/// Input must be exactly "min,max". A null or empty string gives default,default. Any other
	/// number of commas throws a FormatException.
	/// </summary>
	public static Range<T> Parse(string s) {
		if (string.IsNullOrEmpty (s)) {
			return new Range<T> (default(T), default(T));
		}
		string[] vals = s.Split(',');
		if (vals.Length != 2) {
			throw new System.FormatException ("Unable to parse ProtoRange from string" + s + ". Expected to be in form: {min},{max}");
		}
		T min;
		T max;
		try {
			// Convert.ChangeType uses the current culture, so a decimal comma would already have
			// been split by the comma separator.
			min = (T)System.Convert.ChangeType(vals [0], typeof(T));
			max = (T)System.Convert.ChangeType(vals [1], typeof(T));
		} catch (Exception ex) {
			throw new System.FormatException ("Unable to parse ProtoRange from string" + s + ". Error in " + typeof(T) + " parsing.", ex);
		}
		return new Range<T> (min, max);
	}
}

public static class RangeUtil
{
	/* resource a value in range. returned value is lo <= x < hi */
	public static int GetRandom(Range<int> range)
	{
		// The int overload of Random.Range excludes the maximum. If Min equals Max, it returns
		// Min.
		return UnityEngine.Random.Range(range.Min, range.Max);
	}

	/* resource a value in range. returned value is lo <= x <= hi */
	public static int GetRandomInclusive(Range<int> range)
	{
		// Adding 1 makes Max reachable. It overflows when Max is int.MaxValue.
		return UnityEngine.Random.Range(range.Min, range.Max + 1);
	}

	/* resource a value in range. returned value is lo <= x < hi */
	public static float GetRandom(Range<float> range)
	{
		// The float overload of Random.Range includes both ends, unlike the int overload.
		return UnityEngine.Random.Range(range.Min, range.Max);
	}
	
	/// <summary>
	/// Same format as Parse, with int.Parse. Example: "3,7" gives Min 3 and Max 7.
	/// </summary>
	public static Range<int> ParseIntRange(string s) {
		if (string.IsNullOrEmpty (s)) {
			return new Range<int> (0, 0);
		}
		string[] vals = s.Split(',');
		if (vals.Length != 2) {
			throw new System.FormatException ("Unable to parse ProtoRange from string" + s + ". Expected to be in form: {min},{max}");
		}
		int min;
		int max;
		try {
			min = int.Parse (vals [0]);
			max = int.Parse (vals [1]);
		} catch (System.Exception ex) {
			throw new System.FormatException ("Unable to parse ProtoRange from string" + s + ". Error in int parsing.", ex);
		}
		return new Range<int> (min, max);
	}

	/// <summary>
	/// float.Parse uses the current culture.
	/// </summary>
	public static Range<float> ParseFloatRange(string s) {
		if (string.IsNullOrEmpty (s)) {
			return new Range<float> (0f, 0f);
		}
		string[] vals = s.Split (',');
		if (vals.Length != 2) {
			throw new System.FormatException ("Unable to parse ProtoRange from string" + s + ". Expected to be in form: {min},{max}");
		}
		float min;
		float max;
		try {
			min = float.Parse (vals [0]);
			max = float.Parse (vals [1]);
		} catch (System.Exception ex) {
			throw new System.FormatException ("Unable to parse ProtoRange from string" + s + ". Error in float parsing.", ex);
		}
		return new Range<float> (min, max);
	}
	
	/// <summary>
	/// Empty input gives 0,0. The format is the same as in ParseIntRange.
	/// </summary>
	public static Range<double> ParseDoubleRange(string s) {
		if (string.IsNullOrEmpty (s)) {
			return new Range<double> (0, 0);
		}
		string[] vals = s.Split(',');
		if (vals.Length != 2) {
			throw new System.FormatException ("Unable to parse ProtoRange from string" + s + ". Expected to be in form: {min},{max}");
		}
		double min;
		double max;
		try {
			min = double.Parse (vals [0]);
			max = double.Parse (vals [1]);
		} catch (System.Exception ex) {
			throw new System.FormatException ("Unable to parse ProtoRange from string" + s + ". Error in double parsing.", ex);
		}
		return new Range<double> (min, max);
	}
}
