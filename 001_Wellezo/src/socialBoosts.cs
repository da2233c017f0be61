/*
 * Protobuf data for boosts: templates keyed by modifier type, and boost configs that reference an
 * item and a template with string parameters. It also holds per-type display settings and the
 * purchase offers held by the boost manager. SocialBoostBuyOffer is the one class with logic; it
 * scales its cost expression by a database setting each time the cost is read.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

[ProtoContract()]
[ProtoDerivedFromData(274, typeof(ProtoData))]
public class ProtoBoostTemplate : ProtoData
{
	[ProtoMember(2, IsRequired = true)] public BoostModifierType type;
	[ProtoMember(3, IsRequired = true)] public Dictionary<string, string> template;

	/// <summary>
	/// Optional, unlike the two required members above.
	/// </summary>
	[ProtoMember(4, IsRequired = false)] public int applyOrder;
}

[ProtoContract()]
[ProtoDerivedFromData(275, typeof(ProtoData))]
public class ProtoBoostConfig : ProtoData
{
	public enum Rarity {
		COMMON,
		UNCOMMON,
		RARE,
		ULTRA_RARE
	};

	public enum Group {
		GENERAL,
		SOCIAL_BOOST
	};

	public enum VFX_TYPE {
		NORMAL,
		TIMER
	};

	[ProtoMember(2, IsRequired = true), ProtoIdReferenceValidator(typeof(ProtoInventoryItem), true)] public string item;
	[ProtoMember(3, IsRequired = true)] public string target;
	[ProtoMember(4, IsRequired = true), ProtoIdReferenceValidator(typeof(ProtoBoostTemplate), true)] public string template;
	[ProtoMember(5, IsRequired = true)] public Dictionary<string, string> templateParams;

	[ProtoMember(6, IsRequired = true)] public Group groupType;
	[ProtoMember(7, IsRequired = true)] public int duration;
	[ProtoMember(8, IsRequired = true)] public Rarity rarity;
	[ProtoMember(9, IsRequired = true), IconReferenceValidator] public string icon;
	[ProtoMember(10, IsRequired = true)]public VFX_TYPE vfxType;
	[ProtoMember(11, IsRequired = true), ProtoIdArrayReferenceValidator(typeof(ProtoInventoryItem), true)] public KeyValuePair<string, int>[] additionalActivationCosts;
	[ProtoMember(12, IsRequired = true)] public string socialboostType;

	/// <summary>
	/// Optional, unlike every other member of ProtoBoostConfig, which are all marked required.
	/// </summary>
	[ProtoMember(13, IsRequired = false)] public ProtoBoostTypeConfig typeData { get; set;}
}

[ProtoContract()]
[ProtoDerivedFromData(287, typeof(ProtoData))]
public class ProtoBoostTypeConfig : ProtoData
{
	[ProtoMember(2, IsRequired = true)] public string socialboostType;
	[ProtoMember(3, IsRequired = true)] public int toasterWeight;
	[ProtoMember(4, IsRequired = true)] public string textKey;
}

[ProtoContract()]
public class SocialBoostBuyOffer
{
	/// <summary>
	/// Name of the database setting that finalCostCount looks up on each access.
	/// </summary>
	public const string COST_MULTIPLIER_SETTING_NAME = "SocialBoostsBottleCostMultiplier";

	[ProtoMember(2, IsRequired = true), ProtoIdReferenceValidator(typeof(ProtoInventoryItem), true)] public string item;
	[ProtoMember(3, IsRequired = true)] public string costCurrency;
	[ProtoMember(4, IsRequired = true)] public ProtoExpression costCountExpression;
	[ProtoMember(5, IsRequired = true)] public int cooldown;
	[ProtoMember(6, IsRequired = true)] public int scrollCount;
	/// <summary>
	/// The guaranteed part of an offer, given as a rarity from ProtoBoostConfig.Rarity and a count.
	/// </summary>
	[ProtoMember(7, IsRequired = true)] public ProtoBoostConfig.Rarity guaranteedType;
	[ProtoMember(8, IsRequired = true)] public int guaranteedCount;

	public int finalCostCount
	{
		get
		{
			ProtoSetting setting = SVProtoDatabase.GetSetting(COST_MULTIPLIER_SETTING_NAME);
			// The evaluated count, with 0 as the fallback, is multiplied by the setting converted
			// to float and then truncated toward zero. For example, 7 times 1.5 gives 10.5, which
			// becomes 10.
			return (int)(costCountExpression.EvaluateOrDefault(0) * (float)setting);
		}
	}
}

[ProtoContract()]
[ProtoDerivedFromData(277, typeof(ProtoData))]
public class ProtoSocialBoostManager : ProtoData
{
	[ProtoMember(2, IsRequired = true)] public SocialBoostBuyOffer[] buyOffers;
	/// <summary>
	/// Both the offers and this level value are required fields of the manager data.
	/// </summary>
	[ProtoMember(3, IsRequired = true)] public int levelLock;
}
