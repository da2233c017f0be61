using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// A critter habitat: its levels by xp, the feed that rolls which critter comes, and the cost of
/// the land plot it stands on.
/// </summary>
[ProtoContract]
[ProtoDerivedFromData(501, typeof(ProtoData))]
public class ProtoCritterHabitat : ProtoData
{
	[ProtoMember(1, IsRequired = false)]
	public List<KeyValuePair<string, int>> expansionCosts = new List<KeyValuePair<string, int>>();
}
