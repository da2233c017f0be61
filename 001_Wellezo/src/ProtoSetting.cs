/*
 * Configuration setting record whose string value converts implicitly to int, float, string or
 * ProtoExpression; numeric conversions fall back to originalStringValue when an overridden value
 * fails to parse, logging each failure, and GetValueArray splits the string on commas.
 */
using ProtoBuf;
using System;
using System.Globalization;

[ProtoContract, ProtoSettingValidator]
public class ProtoSetting : ProtoData
{
	[ProtoMember(2, IsRequired=false)]
	public string stringValue { get; set; }

	/// <summary>
	/// originalStringValue and isOverridden have no ProtoMember, so protobuf-net leaves them null
	/// and false when reading.
	/// </summary>
	public string originalStringValue { get; set; }

	public bool isOverridden { get; set; }

	[ProtoMember(3, IsRequired=false)]
	public ProtoExpression expressionValue { get; set; }

	public static implicit operator int(ProtoSetting d)
	{
		// A null setting returns 0 with no log; TryParse also returns false for a null
		// stringValue, which takes the logging path.
		int num = 0;
		if (d == null)
		{
		}
		else if (!int.TryParse(d.stringValue, out num))
		{
			// Only overridden settings try the original value.
			if (d.isOverridden)
			{
				SVDebugLog.SplunkLog("ProtoSetting: override int parse failure! Attempting to use original value.", "ParseFailure", string.Format("{0}: override - {1}", d.id, d.stringValue), false, SVDebugLog.SplunkSampleId.Default);
				// Example: stringValue "abc" with original "5" returns 5 after one log; if the
				// original is also bad, TryParse leaves num at 0 and a second log follows.
				if (!int.TryParse(d.originalStringValue, out num))
				{
					SVDebugLog.SplunkLog("ProtoSetting: int parse failure! ProtoDB has an invalid setting and override.", "ParseFailure", string.Format("{0}: override - {1}, original - {2}", d.id, d.stringValue, d.originalStringValue), false, SVDebugLog.SplunkSampleId.Default);
				}
			}
			else
			{
				SVDebugLog.SplunkLog("ProtoSetting: int parse failure! ProtoDB has an invalid setting.", "ParseFailure", string.Format("{0}: {1}", d.id, d.stringValue), false, SVDebugLog.SplunkSampleId.Default);
			}
		}
		return num;
	}

	/// <summary>
	/// Same fallback as the int conversion; float.TryParse uses the invariant culture, so "0.25"
	/// reads the same on devices with a comma decimal separator.
	/// </summary>
	public static implicit operator float(ProtoSetting d)
	{
		float num = 0f;
		if (d == null)
		{
		}
		else if (!float.TryParse(d.stringValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out num))
		{
			if (d.isOverridden)
			{
				SVDebugLog.SplunkLog("ProtoSetting: override float parse failure! Attempting to use original value.", "ParseFailure", string.Format("{0}: override - {1}", d.id, d.stringValue), false, SVDebugLog.SplunkSampleId.Default);
				if (!float.TryParse(d.originalStringValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out num))
				{
					SVDebugLog.SplunkLog("ProtoSetting: float parse failure! ProtoDB has an invalid setting and override.", "ParseFailure", string.Format("{0}: override - {1}, original - {2}", d.id, d.stringValue, d.originalStringValue), false, SVDebugLog.SplunkSampleId.Default);
				}
			}
			else
			{
				SVDebugLog.SplunkLog("ProtoSetting: float parse failure! ProtoDB has an invalid setting.", "ParseFailure", string.Format("{0}: {1}", d.id, d.stringValue), false, SVDebugLog.SplunkSampleId.Default);
			}
		}
		return num;
	}

	public static implicit operator string(ProtoSetting d)
	{
		// Unlike the numeric conversions, null input yields null.
		return (d != null) ? d.stringValue : null;
	}

	public static implicit operator ProtoExpression(ProtoSetting d)
	{
		return (d != null) ? d.expressionValue : null;
	}

	public string[] GetValueArray()
	{
		if (this.stringValue != null)
		{
			// No trimming: "a, b" gives "a" and " b", and an empty string gives one empty element.
			return this.stringValue.Split(new char[]
			{
				','
			});
		}
		// A null value yields an empty array rather than null.
		return new string[0];
	}
}
