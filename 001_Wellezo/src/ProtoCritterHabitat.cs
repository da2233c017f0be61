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

	[ProtoMember(2, IsRequired = false)]
	public ProtoCritterHabitatLevel[] levels = new ProtoCritterHabitatLevel[0];

	[ProtoMember(3, IsRequired = false)]
	public ProtoCritterHabitatFeed feed;

	/// <summary>How many draws the feed's full cycle has.</summary>
	[ProtoMember(4, IsRequired = false)]
	public int rollCycle = 100;
}
