/*
 * Holds the market data of one listed entry: protobuf members read from the game data, plus one
 * derived view of its costs. currentPurchaseCosts is computed on each read. It evaluates the
 * multiplier expression with this entry as context and scales every stored cost into a new array,
 * leaving purchaseCosts as stored. The multiplier goes through EvaluateOrDefault, so a missing or
 * failing expression gives 1 instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

/// <summary>
/// The base of every data entry that the market lists: buildings, workshops, decorations, heroes
/// and the like. Where a member comes as an expression and a plain value, the expression decides
/// when it is set.
/// </summary>
[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.ProtoMarketItem, typeof(ProtoData))]
public class ProtoMarketItem : ProtoData, IProtoMarketItem
{
	/// <summary>
	/// Members use tags 2 to 33. The tag numbers fix how the data is read, so changing or reusing
	/// one makes existing game data load into the wrong member.
	/// </summary>
	[ProtoMember(2, IsRequired = false)]
	public string marketIcon { get; set; }

	/// <summary>Each pair is a currency or item id and an amount.</summary>
	[ProtoMember(3, IsRequired = false)]
	public KeyValuePair<string, int>[] purchaseCosts { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public int levelUnlock { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public bool showInMarket { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public ProtoExpression visibleExpression { get; set; }

	[ProtoMember(7, IsRequired = false)]
	public ProtoExpression buyableExpression { get; set; }

	[ProtoMember(8, IsRequired = false)]
	public int marketPriority { get; set; }

	[ProtoMember(9, IsRequired = false)]
	public int maxInstances { get; set; }

	[ProtoMember(10, IsRequired = false)]
	public string groupName { get; set; }

	[ProtoMember(11, IsRequired = false)]
	public int groupLimit { get; set; }

	[ProtoMember(12, IsRequired = false)]
	public string buildItem { get; set; }

	[ProtoMember(13, IsRequired = false)]
	public int buildAmount { get; set; }

	[ProtoMember(14, IsRequired = false)]
	public int sellPrice { get; set; }

	[ProtoMember(15, IsRequired = false)]
	public bool suppressAvailabilityAlert { get; set; }

	[ProtoMember(16, IsRequired = false)]
	public int marketCategory { get; set; }

	[ProtoMember(17, IsRequired = false)]
	public int blobLoadLimit { get; set; }

	[ProtoMember(18, IsRequired = false)]
	public bool isGranted { get; set; }

	[ProtoMember(19, IsRequired = false)]
	public ProtoExpression customMarketPrefabExpression { get; set; }

	[ProtoMember(20, IsRequired = false)]
	public string customMarketPrefab { get; set; }

	[ProtoMember(21, IsRequired = false)]
	public ProtoExpression overrideMarketPrefabExpression { get; set; }

	[ProtoMember(22, IsRequired = false)]
	public string overrideMarketPrefab { get; set; }

	[ProtoMember(23, IsRequired = false)]
	public string cardDataProtoId { get; set; }

	[ProtoMember(24, IsRequired = false)]
	public ProtoExpression visibleEndtimeExpression { get; set; }

	[ProtoMember(25, IsRequired = false)]
	public string expiringTimeKey { get; set; }

	[ProtoMember(26, IsRequired = false)]
	public ProtoExpression expiringEndtimeExpression { get; set; }

	[ProtoMember(27, IsRequired = false)]
	public string lockedTextOverride { get; set; }

	[ProtoMember(28, IsRequired = false)]
	public bool peepSpawner { get; set; }

	[ProtoMember(29, IsRequired = false)]
	public string expiredDialogPath { get; set; }

	[ProtoMember(30, IsRequired = false)]
	public string backgroundColorOverride { get; set; }

	[ProtoMember(31, IsRequired = false)]
	public ProtoExpression purchaseCostAmountMultiplierExpression { get; set; }

	[ProtoMember(32, IsRequired = false)]
	public bool forciblyCheckVisibilityInMarket { get; set; }

	[ProtoMember(33, IsRequired = false)]
	public ProtoExpression visibleExpressionForMarket { get; set; }

	/// <summary>
	/// The purchase costs with each amount multiplied by purchaseCostAmountMultiplierExpression
	/// (1 when it is absent), rounded to whole units.
	/// </summary>
	public KeyValuePair<string, int>[] currentPurchaseCosts
	{
		get
		{
			// With no stored costs the result is null rather than an empty array, so callers must
			// check for null.
			if (purchaseCosts == null)
			{
				return null;
			}
			// The multiplier is evaluated on every read, so it can differ from one read to the
			// next. The value 1.0 is used when the expression is absent, can't be parsed or fails
			// to evaluate.
			double multiplier = purchaseCostAmountMultiplierExpression.EvaluateOrDefault(1.0, new ProtoExpressionAutoEvalContext(this));
			// Math.Round here rounds halves to the even number. For example, a cost of 5 with a
			// multiplier of 1.5 gives 7.5, which becomes 8, while a cost of 3 gives 4.5, which
			// becomes 4.
			return purchaseCosts.Select(c => new KeyValuePair<string, int>(c.Key, (int)System.Math.Round(c.Value * multiplier))).ToArray();
		}
	}
}
