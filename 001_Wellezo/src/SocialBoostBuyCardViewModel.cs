/*
 * Backs one purchase card for a SocialBoostBuyOffer. Name, description and icon come from the
 * proto database by the offer's item id, while cost, scroll and guaranteed values are read
 * straight from the offer. Cooldown values are re-read each second through SocialBoostManager, and
 * buying hands the offer on to a confirm dialog.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;

public class SocialBoostBuyCardViewModel : ViewModelBase
{
	private SocialBoostBuyOffer _buyOffer;

	public SocialBoostBuyCardViewModel()
		: base()
	{
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		// base.Initialize has already run, so it runs even when the input is rejected. A null
		// first model passes and is stored, while one of another type leaves _buyOffer unchanged.
		if (models.Length < 1 || !(models[0] is SocialBoostBuyOffer) && models[0] != null)
		{
			return;
		}
		_buyOffer = (SocialBoostBuyOffer)models[0];
	}

	// whether to display a buyable badge on the hud bottle
	public bool isCoinBottleBadgeOn
	{
		get
		{
			// off if they are not opted in for boosts
			if (!SocialBoostManager.isSocialBoostOptOn() || SocialBoostManager.Instance.coinBuyOffer == null || SocialBoostManager.Instance.IsLevelLocked())
			{
				return false;
			}
			
			// This ignores the card's own offer and checks the manager's coin offer, so the badge
			// shows once that offer's cooldown is 0 or less.
			return SocialBoostManager.Instance.GetBuyCooldownRemaining(SocialBoostManager.Instance.coinBuyOffer) <= 0;
		}
	}

	public string itemName
	{
		get
		{
			ProtoInventoryItem proto = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_buyOffer.item);
			return proto.GetItemName();
		}
	}

	public string itemDescription
	{
		get
		{
			ProtoInventoryItem proto = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_buyOffer.item);
			return proto.GetItemDescription(null);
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

	public void OnClickBuy()
	{
		StatManager.Instance.TrackCount("hud_clicks", "social", "boost_ui", "get_more_boosts", "buy", 1);
		SocialBoostBuyConfirmViewModel viewModel = SVUIManager.Instance.OpenCustomDialog<SocialBoostBuyConfirmViewModel>();
		// Passes this card's parent rather than the card, so the confirm view model can close that
		// parent's SVDialog after a successful buy.
		viewModel.Initialize(_parent, _buyOffer);
	}
}
