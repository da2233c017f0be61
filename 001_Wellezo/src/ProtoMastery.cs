using System.Collections.Concurrent;
using ProtoBuf;

/// <summary>
/// One tier of a mastery: a boost, rewards and the tasks to complete it.
/// </summary>
[ProtoContract]
public class ProtoMasteryTier
{
	[ProtoMember(1, IsRequired = false)]
	public BoostModifierType boostType;

	[ProtoMember(2, IsRequired = false)]
	public string lootTableId;

	/// <summary>
	/// Defaults to an empty array so an unset task list is non-null.
	/// </summary>
	[ProtoMember(3, IsRequired = false)]
	public ProtoMasteryTask[] tasks = new ProtoMasteryTask[0];

	[ProtoMember(4, IsRequired = false)]
	public string rewardIcon;

	[ProtoMember(5, IsRequired = false)]
	public string lootTableId2;

	//runtime only
	//boost id of the earned reward
	public string boostId;

	//true if mastery complete at this tier
	public bool complete;

	//tier for the boost
	public int num;
}

[ProtoContract]
public class ProtoMasteryTask
{
	[ProtoMember(1, IsRequired = false)]
	public string itemId;

	[ProtoMember(2, IsRequired = false)]
	public int amount;

    [ProtoMember(3, IsRequired = false)]
    public string lootTableId;

    /// <summary>
    /// dropRate is an unvalidated float; no range is enforced here.
    /// </summary>
    [ProtoMember(4, IsRequired = false)]
    public float dropRate;

    [ProtoMember(5, IsRequired = false)]
    public string drainItemId;

    [ProtoMember(6, IsRequired = false)]
    public string lootTableId2;

    //task progress
    //boost id for the mastery task reward
    public string boostId;

    //progress vs amount to complete
    public int progress;
}




/// <summary>
/// Item level mastery reward system.
/// A mastery is a <see cref="ProtoMastery"/>, while its mastery requirement group is a group of task items.
/// </summary>
[ProtoContract]
[ProtoDerivedFromData(234, typeof(ProtoData))]
public class ProtoMastery : ProtoData
{
	/// <summary>
	/// Tiers default to an empty array so a mastery with no tiers is non-null.
	/// </summary>
	public ProtoMastery()
	{
		tiers = new ProtoMasteryTier[0];
	}

	[ProtoMember(2, IsRequired = false)]
	public string itemId;

	[ProtoMember(3, IsRequired = false)]
	public int difficulty;

	[ProtoMember(4, IsRequired = false)]
	public ProtoMasteryTier[] tiers;

	[ProtoMember(5, IsRequired = false)]
	[ResourcePathValidator]
	public string prefab;
	
	[ProtoMember(6, IsRequired = false)]
	public string groupName { get; set; }

	[ProtoMember(7, IsRequired = false)]
	public ProtoExpression filterExpression { get; set; }

	[ProtoMember(8, IsRequired = false)]
    public string newspaperIconPrefab { get; set; }
}
