/*
 * Drives the confirm step of a boost purchase for one SocialBoostBuyOffer, showing the item name
 * token, icon, cost, scroll count and guaranteed count, and re-reading the cooldown every second.
 * OnClickBuy runs the shared inventory buy flow. On success it records the spend, grants the item,
 * starts the offer's cooldown, closes this dialog and its parent's, then requests a save.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

public class SocialBoostBuyConfirmViewModel : ViewModelBase
{
	private SocialBoostBuyOffer _buyOffer;

	public SocialBoostBuyConfirmViewModel()
		: base()
	{
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		// The type check comes before base.Initialize, so rejected input leaves the base
		// uninitialised. A null first model still passes.
		if (models.Length < 1 || !(models[0] is SocialBoostBuyOffer) && models[0] != null)
		{
			return;
		}
		_buyOffer = (SocialBoostBuyOffer)models[0];
		base.Initialize(parent, models);
	}

	public ILocalizerToken itemNameToken
	{
		get
		{
			ProtoInventoryItem proto = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_buyOffer.item);
			return proto.GetItemNameToken(1);
		}
	}

	public bool costIsGem
	{
		get
		{
			return _buyOffer.costCurrency == GameProtoDatabase.GetHardCostCurrencyName();
		}
	}

	public int costCount
	{
		get
		{
			return _buyOffer.finalCostCount;
		}
	}

	// cooldown remaining time (seconds)
	[Observe(ObserveFrequency.Second)]
	public int cooldownRemaining
	{
		get
		{
			return SocialBoostManager.Instance.GetBuyCooldownRemaining(_buyOffer);
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool hasCooldown
	{
		get
		{
			return cooldownRemaining > 0;
		}
	}

	public int scrollCount
	{
		get
		{
			return _buyOffer.scrollCount;
		}
	}

	public string scrollCountString
	{
		get
		{
			// The scroll count is also passed into the item-name token, so the name can agree with
			// the amount before both fill the Boost_Buy_Scrolls string.
			ILocalizerToken amount = ZLoc.TK("Item", "BoostScroll_name", string.Empty, scrollCount);
			return ZLoc.T2("Dialogs", "Boost_Buy_Scrolls", "scrollNum", scrollCount, "scroll", amount);
		}
	}

	public ProtoBoostConfig.Rarity guaranteedType
	{
		get
		{
			return _buyOffer.guaranteedType;
		}
	}

	public int guaranteedCount
	{
		get
		{
			return _buyOffer.guaranteedCount;
		}
	}

	public string icon
	{
		get
		{
			ProtoInventoryItem proto = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_buyOffer.item);
			return proto.icon;
		}
	}

	public bool hasGuaranteed
	{
		get
		{
			return guaranteedCount > 0;
		}
	}

	public void OnClickBuy()
	{
		InventoryHelper.BuyItemFlow(_buyOffer.item,
			1,
			_buyOffer.costCurrency,
			_buyOffer.finalCostCount,
			InventoryHelper.Currency,
			() =>
			{
				StatManager.Instance.TrackEconomy(_buyOffer.finalCostCount, _buyOffer.costCurrency, "outflow", "social_boost", "bottle_purchase", _buyOffer.item, "_");
				InventoryHelper.Currency.Add(_buyOffer.item, 1, "SocialBoostBuyConfirmViewModel", true, "SocialBoostBuyConfirmViewModel", true);
				// This makes cooldownRemaining positive for every view model that asks the manager
				// about this offer.
				SocialBoostManager.Instance.StartBuyCooldown(_buyOffer);
				SVDialog buyConfirmDialog = gameObject.GetComponent<SVDialog>();
				if (buyConfirmDialog != null)
				{
					buyConfirmDialog.CloseDialog(false, false);
				}
				if (_parent != null)
				{
					SVDialog buyDialog = _parent.gameObject.GetComponent<SVDialog>();
					if (buyDialog != null)
					{
						buyDialog.CloseDialog(false, false);
					}
				}
				// Requested last, after the item grant and the cooldown start.
				SVGameManager.RequestSaveUserBlob();
			},
			"SocialBoostBuyConfirmViewModel",
			true);
	}
}
