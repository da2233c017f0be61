using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBufExtension;
using FV2_Expression;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.InAppPurchase, typeof(ProtoData))]
[ProtoInAppPurchaseValidator]
public class ProtoInAppPurchase : ProtoData
{
	[ProtoMember(2,  IsRequired = false)]
	public string itemCode { get; set; }

	[ProtoMember(11, IsRequired = false)]
    [ProtoIdArrayReferenceValidator(typeof(ProtoInventoryItem), true, typeof(IProtoMarketItem))]
    public KeyValuePair<string, int>[] currencyAmounts { get; set; }

    /// <summary>
    /// This is a serialized field with an initializer. The false is only the starting value before
    /// any loaded data is applied.
    /// </summary>
    [ProtoMember(33, IsRequired = false)]
    public bool twiceIsNiceSelect = false; //whether a random offer has been selected

    [ProtoMember(9, IsRequired = false)]
    public string icon { get; set; }

    [ProtoMember(10, IsRequired = false)]
    public bool showToUser { get; set; }

    [ProtoMember(12, IsRequired = false)]
    public int percentOff { get; set; }

    [ProtoMember(21, IsRequired = false)]
    public int value { get; set; }

    [ProtoMember(22, IsRequired = false)]
    public bool trackAsStarterPack { get; set; }

    [ProtoMember(23, IsRequired = false)]
    public string repeatBuyerReplacement { get; set; }

    [ProtoMember(24, IsRequired = false)]
    public bool recommend { get; set; }

    /// <summary>
    /// Requirements that must be met in order to show this IAP in the shop,
    /// including triggers, maximum purchases lifetime etc.
    /// See /Source/ExpressionProtos/IAPRequirementsRef.cs for available variables.
    /// For the structure of the expression see /FV2_ExpressionLanguageDef/Antlr4/FV2_ExpressionsParser.cs
    /// If possible, it is desirable to file these somewhere in /Source/Validators/iAP, but not required.
    /// To create an expression, use #expression to enter Expression Mode, and use TAB to auto-complete variables.
    /// </summary>
    [ProtoMember(25, IsRequired = false)]
    public ProtoExpression customRequirement { get; set; }

    [ProtoMember(26, IsRequired = false)]
    public IAPCardType cardType { get; set; }

    /// <summary>
    /// Whether Sale Timeout Timer is applied to this item
    /// </summary>
    [ProtoMember(27, IsRequired = false)]
    public bool isSaleItem { get; set; }

    [ProtoMember(28, IsRequired = false)]
    public int levelUnlock { get; set; }

    [ProtoMember(29, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoLootTable), false, typeof(ProtoDeckOfCards))]
    public string socialBuyReward;

    [ProtoMember(37, IsRequired = false)]
    [IconReferenceValidator]
    public string newIcon { get; set; }

    [ProtoMember(30, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoInAppPurchase), false)]
    public string twiceIsNiceVariant1;

    [ProtoMember(31, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoInAppPurchase), false)]
    public string twiceIsNiceVariant2;

    /// <summary>
    /// Field 33 is used by twiceIsNiceSelect above, so this offer's references occupy 30 to 32 and
    /// 34.
    /// </summary>
    [ProtoMember(32, IsRequired = false)]  // the first 3 props of this random offer
    [ProtoIdReferenceValidator(typeof(ProtoInAppPurchase), false)]
    public string twiceIsNiceVariant3;

    [ProtoMember(34, IsRequired = false)]
    [ProtoIdReferenceValidator(typeof(ProtoInAppPurchase), false)]
    public string twiceIsNiceVariant3Reference;

    [ProtoMember(35, IsRequired = false)]
    public int maxPurchasePerMonth;

    [ProtoMember(36, IsRequired = false)]
    public string iapThankYouDialog;

    /// <summary>
    /// Product Prototype adding weightings (to the random selection list) when the product's purchase is dependent upon a previous IAP being purchased
    /// </summary>
    [ProtoMember(42, IsRequired = false)]
    public string dynamicGroup;

    [ProtoMember(43, IsRequired = false)]
    public int dynamicPricing;

    [ProtoMember(44, IsRequired = false)]
    public int dynamicDiscount;

    public int GetTotalCurrencyValue()
	{
		 int currencyValue = 0;
		 // A null or empty array gives 0. The values are summed across all items regardless of
		 // currency, for example (coins 100, cash 5) gives 105.
		 if (currencyAmounts != null && currencyAmounts.Length > 0)
		 {
			 for (int i = 0; i < currencyAmounts.Length; i++)
			 {
				 currencyValue += currencyAmounts[i].Value;
			 }
		 }
		 return currencyValue;
	}

	public bool MeetsRequirements()
	{
		// The level check runs first, so the custom expression is evaluated only once the player
		// reaches levelUnlock.
		if (SVLevelManager.Instance.Level < levelUnlock)
			return false;

        // An unset expression defaults to true, so only the level gates the purchase.
        return customRequirement.EvaluateOrDefault(true, new ProtoExpressionAutoEvalContext(this));
    }

    public bool IsRecommended()
    {
        // Offers that belong to a dynamic group are never recommended, even when recommend is set.
        return showToUser && recommend && string.IsNullOrEmpty(dynamicGroup);
    }
}
