/*
 * Describes a message-of-the-day card: its experiment and variants, a level requirement and custom
 * requirement expression, a dialog prefab, cooldown and limited-time lengths, auto-popup limits,
 * card type and hero display fields. The runtime fields hold per-card view counts and expiration
 * times and are not protobuf members. CheckRequirements combines the player level with the custom
 * expression. getAutopopCooldownSeconds chooses between a fixed number and an expression.
 * IsOfflineVisible filters card types against a fixed exclusion list.
 */
using System;
using ProtoBuf;
using FV2_Expression;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.Motd, typeof(ProtoData))]
public class ProtoMotd : ProtoData
{
	[ProtoMember(2,  IsRequired=false)]
    public string      experimentName;
	
	[ProtoMember(14, IsRequired = false)]
	public string cardDataProtoId { get; set; }
	
	[ProtoMember(3,  IsRequired=false)]
    public int[]       variants;
	
	[ProtoMember(4,  IsRequired=false)]
    public int         levelRequirement;
	
	[ProtoMember(5,  IsRequired=false)]
    public ProtoExpression customRequirements;
	
	[ProtoMember(6,  IsRequired=false)]
    [ResourcePathValidator]
    [DialogPathValidator]
    public string      prefab;
    
    /// <summary>
    /// The validator attributes on this field and the next flag negative values in the data.
    /// </summary>
    [ProtoMember(7,  IsRequired=false)]
    [ProtoValidateNonNegativeInt32]
    public int         cooldownSeconds;
    
    [ProtoMember(8,  IsRequired=false)]
    [ProtoValidateNonNegativeInt32]
    public int         limitedTimeSeconds;

    /// <summary>
    /// Auto-popup related properties
    /// </summary>  
    [ProtoMember(17, IsRequired = false)]
    public int         autopopMaxViews;
    
    [ProtoMember(18, IsRequired = false)]
    public int         autopopCooldownSeconds { get; set; }

    [ProtoMember(19, IsRequired = false)]
    public bool        ignoreGlobalCooldown;

    [ProtoMember(10, IsRequired = false)]
    public MotdCardType cardType;

    [ProtoMember(13, IsRequired = false)]
    [ProtoTooltipDescription("This is the market item id")]

    public string marketItemId;

    [ProtoMember(15, IsRequired = false)]
    public string heroName;

    [ProtoMember(16, IsRequired = false)]
    public string heroAnimation;

    [ProtoMember(20, IsRequired = false)]
    public string genericMotdDataProtoId;

    [ProtoMember(21, IsRequired = false)]
    public ProtoExpression limitedTimeSecondsExpression;

    [ProtoMember(22, IsRequired = false)]
    public ProtoExpression autopopRequirements;

    [ProtoMember(23, IsRequired = false)]
    public ProtoExpression checkCoolDownSeconds;

	// Runtime
	public bool runtimeViewed;
	/// <summary>
	/// None of the runtime fields has a ProtoMember attribute, so serialization skips them and they
	/// start at their type defaults.
	/// </summary>
	public int runtimeAutopopViewedCount;
	public long runtimeCooldownExpiration;
	public long runtimeLimitedTimeExpiration;
	public long runtimeNextAllowedAutopop;
	public string diagnosticMessage;

	public override string ToString()
	{
		// A stored zero prints as 0 and skips the local-time conversion. Any other value is
		// converted to local time and formatted with invariant culture.
		string cooldownExpirationStr = (runtimeCooldownExpiration == 0 ? "0" : WellezoConvert.ToStringInvariant(SVTime.ToLocalDateTime(runtimeCooldownExpiration)));
		string limitedTimeExpirationStr = (runtimeLimitedTimeExpiration == 0 ? "0" : WellezoConvert.ToStringInvariant(SVTime.ToLocalDateTime(runtimeLimitedTimeExpiration)));
		// For example, with id X, viewed false and both expirations zero, the text reads "X - V
		// False, C 0, L 0".
		return string.Format("{0} - V {1}, C {2}, L {3}", id, runtimeViewed, cooldownExpirationStr, limitedTimeExpirationStr);
	}

	public string[] getCardDataProtoIds()
	{
		// Splits on commas only and does no trimming, so "a, b" gives "a" and " b", and an empty
		// string gives one empty entry. A null value gives an empty array instead.
		return cardDataProtoId == null ? new string[0] : cardDataProtoId.Split(new char[] { ',' });
	}

    public int getAutopopCooldownSeconds
    {
        get
        {
            // Without an expression, the serialized autopopCooldownSeconds is returned as it
            // stands.
            if (checkCoolDownSeconds == null)
            {
                return autopopCooldownSeconds;
            }

            // With an expression, its result wins over autopopCooldownSeconds, and 86400 is the
            // default handed to EvaluateOrDefault.
            return checkCoolDownSeconds.EvaluateOrDefault(86400);
        }
    }
    
    /// <summary>Whether the player meets the card's level requirement and its custom requirements.</summary>
    public bool CheckRequirements()
    {
        // With no level manager instance the level counts as 1, so only cards whose
        // levelRequirement is 1 or less can pass.
        int level = SVLevelManager.Instance == null ? 1 : SVLevelManager.Instance.Level;
        // The && short-circuits, so the custom expression is evaluated only after the level check
        // passes. Its default is true.
        return level >= levelRequirement && customRequirements.EvaluateOrDefault(true, new ProtoExpressionAutoEvalContext(this));
    }

    public static bool IsOfflineVisible(MotdCardType cardType)
    {
        // Returns false for the nine card types listed and true for every other card type.
        return
        cardType != MotdCardType.FlashSale &&
        cardType != MotdCardType.ITSNBonusUpOneLevel &&
        cardType != MotdCardType.StarterPackMetro &&
        cardType != MotdCardType.StarterPackWP8 &&
        cardType != MotdCardType.StarterPackAndroid &&
        cardType != MotdCardType.StarterPackKindle &&
        cardType != MotdCardType.LapserPack &&
        cardType != MotdCardType.FreeGiftWithPurchase &&
        cardType != MotdCardType.WelcomeWagon
        ;
    }
}
