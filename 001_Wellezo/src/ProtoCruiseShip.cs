/*
 * Protobuf-net contract for one cruise ship event, holding its timing (start timestamp, duration,
 * order and trash cooldowns), order slot limits, gem costs, dialog and FTUE ids, reward loot ids,
 * and a float-keyed table of loot rewards. It is pure data. The ProtoMember numbers, not the
 * member names, identify each value in serialized data, so existing numbers must stay unchanged.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(284, typeof(ProtoData))]
public class ProtoCruiseShip : ProtoData
{
	[ProtoMember(2, IsRequired=false)]
	public string themeId{get;set;}

	[ProtoMember(3, IsRequired=false)]
	public long startTimestamp{get;set;}

	[ProtoMember(4, IsRequired=false)]
	public long durationSeconds{get;set;}

	/// <summary>
	/// Tag numbers jump from 4 to 8 here, so a new member should take a number that no other member
	/// of this class uses.
	/// </summary>
	[ProtoMember(8, IsRequired=false)]
	public string endDay{get;set;}

	[ProtoMember(9, IsRequired=false)]
	public ProtoExpression unlockExpression { get; set; }

	[ProtoMember(10, IsRequired=false)]
	public long orderCooldownSeconds{get;set;}

	[ProtoMember(11, IsRequired=false)]
	public long trashCooldownSeconds{get;set;}

	[ProtoMember(12, IsRequired=false)]
	public int personalGoal{get;set;}

	[ProtoMember(13, IsRequired=false)]
	public int numExcursion{get;set;}

	[ProtoMember(14, IsRequired=false)]
	public int skipCoolDownCost{get;set;}

	[ProtoMember(15, IsRequired=false)]
	public int skipTrashCooldownCost{get;set;}

	[ProtoMember(16, IsRequired=false)]
	public int startNumOrderSlots{get;set;}

	[ProtoMember(17, IsRequired=false)]
	public int maxNumOrderSlots{get;set;}
	
	[ProtoMember(18, IsRequired=false)]
	public ProtoExpression slotGemCostExpression { get; set; }

	[ProtoMember(19, IsRequired=false)]
	public int bonusHappiness{get;set;}

	[ProtoMember(20, IsRequired=false)]
	public string introFtueId{get;set;}

	[ProtoMember(21, IsRequired=false)]
	public string introMotd{get;set;}

	[ProtoMember(22, IsRequired=false)]
	public string mainDialog{get;set;}

	[ProtoMember(23, IsRequired=false)]
	public string cleanupDialog{get;set;}

	/// <summary>
	/// This is the only member of the class with SkipSpreadsheetColumnMapping, and it is still
	/// serialized under tag 24.
	/// </summary>
	[ProtoMember(24, IsRequired=false), SkipSpreadsheetColumnMapping]
	public string[] rewardMilestoneLootIds { get; set; }

	[ProtoMember (25, IsRequired=false)]
	public string cruiseIcon{get;set;}

	[ProtoMember (26, IsRequired=false)]
	public string leaderboardRewardId{get;set;}

	/// <summary>
	/// Unlike its neighbours this is a public field, not a property, and protobuf-net serializes it
	/// the same way. The keys are floats, so a lookup must use the exact key value stored.
	/// </summary>
	[ProtoMember (27, IsRequired=false)]
	public Dictionary<float,string> LootTablePercentileRewards;
}
