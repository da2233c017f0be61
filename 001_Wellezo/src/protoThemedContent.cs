/*
 * Protobuf data for a themed content entry: its name, time and on/off expressions, phases, social
 * gift rewards, stored item ordering and per-experiment phase values. The nested classes are plain
 * containers with no behavior, reached through the lists on ProtoThemedContent.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

[ProtoContract()]
[ProtoDerivedFromData(272, typeof(ProtoData))]
public class ProtoThemedContent : ProtoData
{
	/// <summary>
	/// Marked required, unlike the other members of ProtoThemedContent.
	/// </summary>
	[ProtoMember(2, IsRequired = true)]     public string nameLocKey { get; set; }
	[ProtoMember(3, IsRequired = false)]    public ProtoExpression startTimeExpression;
	[ProtoMember(4, IsRequired = false)]    public ProtoExpression endTimeExpression;
	[ProtoMember(5, IsRequired = false)]    public string iconName;
	[ProtoMember(6, IsRequired = false)]    public string eventOverLocKey;
	[ProtoMember(7, IsRequired = false)]    public string finalFTUEQuestId;
	[ProtoMember(8, IsRequired = false)]    public ProtoExpression artOnOffExpression;
	/// <summary>
	/// The art and quest toggles are separate expressions, kept apart from the start and end time
	/// expressions.
	/// </summary>
	[ProtoMember(9, IsRequired = false)]    public ProtoExpression questOnOffExpression;
	[ProtoMember(10, IsRequired= false)]	public string socialGiftItemId;

	[ProtoMember(11, IsRequired = false)]	public List<ProtoThemedContentPhase> phases;
	/// <summary>
	/// Each entry pairs a loot table id with the number of social gifts it needs.
	/// </summary>
	[ProtoMember(12, IsRequired= false)]	public List<ProtoThemedContentSocialGiftLoots> socialGiftLoots;
	[ProtoMember(13, IsRequired= false)]	public string[] topSortedStoredItems;
	/// <summary>
	/// Each entry pairs a count of completed phases with four variant values.
	/// </summary>
	[ProtoMember(14, IsRequired = false)]	public List<ProtoThemedContentExpVariantPhase> numPhaseExperiments;

	[ProtoMember(15, IsRequired = false)]	public string eventId;
}

[ProtoContract()]
public class ProtoThemedContentPhase
{
	[ProtoMember(1, IsRequired = false)]    public string questId;
	[ProtoMember(2, IsRequired = false)]    public string iconName;
	[ProtoMember(3, IsRequired = false)]    public string toolTipId;
	[ProtoMember(4, IsRequired = false)]    public string toolTipTitleId;
	[ProtoMember(5, IsRequired = false)]    public string revampHudIcon;
}

[ProtoContract()]
public class ProtoThemedContentExpVariantPhase
{
	/// <summary>
	/// All five fields of this class are marked required, so each experiment entry must carry all
	/// of them.
	/// </summary>
	[ProtoMember(1, IsRequired = true)]	public int numPhasesCompleteLast;
	[ProtoMember(2, IsRequired = true)] public double v1;
	[ProtoMember(3, IsRequired = true)] public double v2;
	[ProtoMember(4, IsRequired = true)] public double v3;
	[ProtoMember(5, IsRequired = true)] public double v4;
}

[ProtoContract()]
public class ProtoThemedContentSocialGiftLoots
{
	//use separate class with lootTableId and socialGiftsNeeded, since proto no longer handle pair.
	[ProtoMember(1, IsRequired = false)]  public string lootTableId { get; set; }
	/// <summary>
	/// Both members are optional, so a missing count reads as 0.
	/// </summary>
	[ProtoMember(2, IsRequired = false)]  public int socialGiftsNeeded { get; set; }
}
