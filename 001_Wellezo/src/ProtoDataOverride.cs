/*
 * Holds one experiment override for a proto object: the experiment name, the override values, the
 * target object id, a field index, and key/value pairs that GetValueForString searches.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;


[ProtoContract]
[ProtoSkipOverrideCodeGenAttribute]
public class ProtoDataOverride
{
	[ProtoMember(1, IsRequired = false)]
	public string experimentName { get; set; }

	[ProtoMember(2, IsRequired = false)]
	public string overrideValues { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public string protoObjectId { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public string overrideFieldIndex { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public KeyValuePair<string, string>[] overrideKeyValuePairs { get; set; }

	/// <summary>
	/// Scans the pairs in order and compares keys case-insensitively under the invariant culture,
	/// so "Cost" matches "cost". With duplicate keys the first match wins, and a missing key gives
	/// null. A null array makes Count() throw, and a pair with a null key throws when its Equals is
	/// called.
	/// </summary>
	public string GetValueForString(string key)
	{
		for (int i = 0; i < overrideKeyValuePairs.Count(); i++)
		{
			if (overrideKeyValuePairs[i].Key.Equals(key, StringComparison.InvariantCultureIgnoreCase))
			{
				return overrideKeyValuePairs[i].Value;
			}
		}
		return null;
	}
}
