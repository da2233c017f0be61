using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The store's offers over the shipped purchases: which the player may be shown, the packages
/// viewed, and the flash sale (the sale packs, or a store-wide discount set by the
/// "BuyPage_FlashSale_StorewidePercentOff" setting).
/// </summary>
public class IAPManager : MonoBehaviour
{
	public const string StorewideDiscountSetting = "BuyPage_FlashSale_StorewidePercentOff";

	public static IAPManager Instance { get; private set; }

	/// <summary>Raised when the player is shown a package.</summary>
	public static event Action<ProtoInAppPurchase> ViewPackage;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public static void RaiseViewPackage(ProtoInAppPurchase iap)
	{
		ViewPackage?.Invoke(iap);
	}

	/// <summary>Whether the player, levelsAhead levels on, meets the purchase's level unlock and custom requirement.</summary>
	public bool MeetsRequirements(ProtoInAppPurchase iap, int levelsAhead)
	{
		return SVLevelManager.Instance.Level + levelsAhead >= iap.levelUnlock
			&& iap.customRequirement.EvaluateOrDefault(true, new ProtoExpressionAutoEvalContext(iap));
	}

	public static FlashSaleType GetFlashSaleType()
	{
		if (GetFlashSaleDiscount() > 0)
		{
			return FlashSaleType.Storewide;
		}
		return GetFlashSalePresetPackagesForMotd().Count > 0 ? FlashSaleType.Preset : FlashSaleType.None;
	}

	/// <summary>The store-wide discount in percent; 0 when there is none.</summary>
	public static int GetFlashSaleDiscount()
	{
		return Mathf.Clamp(SVProtoDatabase.GetSettingOrDefault(StorewideDiscountSetting, 0), 0, 100);
	}

	/// <summary>The sale packs shown to the player that are discounted and whose requirements the player meets.</summary>
	public static List<ProtoInAppPurchase> GetFlashSalePresetPackagesForMotd()
	{
		return SVProtoDatabase.GetDataByType<ProtoInAppPurchase>(true).Values
			.Where(iap => iap.isSaleItem && iap.showToUser && iap.percentOff > 0 && Instance != null && Instance.MeetsRequirements(iap, 0))
			.ToList();
	}
}
