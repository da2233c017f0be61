using System.Globalization;
using System.Linq;
using ProtoBuf;


/// <summary>
/// A generic tuning constant.
///
/// A constant does have an associated value that can be read by its id directly.
/// e.g. myconstant_cost = 10
/// 
/// Example usage from C#:
///
///     int myconstVal = data.Tuning["myconstant_cost"];
/// 
/// </summary>
[ProtoContract]
[ProtoDerivedFromData(227, typeof(ProtoData))]
public class ProtoTuning : ProtoData
{
	[ProtoMember(2, IsRequired = false)]
	public string stringValue { get; set; }


	[ProtoMember(3, IsRequired = false)]
	public ProtoExpression expressionValue { get; set; }


	/// <summary>
	/// Null or empty stringValue reads as 0; any other non-integer text makes int.Parse throw.
	/// </summary>
	public static implicit operator int(ProtoTuning d)
	{
		if( d == null || string.IsNullOrEmpty(d.stringValue))
			return 0;
		return int.Parse(d.stringValue);
	}

	/// <summary>
	/// float.Parse uses the invariant culture, so "1.5" reads the same on devices with a comma
	/// decimal separator.
	/// </summary>
	public static implicit operator float(ProtoTuning d)
	{
		if( d == null || string.IsNullOrEmpty(d.stringValue) )
			return 0f;
		return float.Parse(d.stringValue, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Null tuning gives an empty string, but an existing tuning with no stringValue gives null.
	/// </summary>
	public static implicit operator string(ProtoTuning d)
	{
		if( d == null )
			return string.Empty;
		return d.stringValue;
	}

	/// <summary>
	/// Returns null both for a null tuning and for one with no expression set.
	/// </summary>
	public static implicit operator ProtoExpression( ProtoTuning d)
	{
		if (d == null )
			return null;

		return d.expressionValue;
	}
}
