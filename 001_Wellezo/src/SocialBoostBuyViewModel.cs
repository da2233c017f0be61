/// <summary>
/// Backs the boost buy dialog. It logs a view when it opens, lists the manager's current buy offers
/// as cards, and shows a drop-rates link only when LootBoxDropRatesManager exists and its feature
/// is on.
/// </summary>
public class SocialBoostBuyViewModel : ViewModelBase
{
	public SocialBoostBuyViewModel()
		: base()
	{
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		StatManager.Instance.TrackCount("hud_clicks", "social", "boost_ui", "get_more_boosts", "view", 1);
		NetStatus.ConnectionUpdated += OnConnectionUpdated;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Paired with the subscription made in Initialize, so a destroyed dialog stops receiving
		// connection events.
		NetStatus.ConnectionUpdated -= OnConnectionUpdated;
	}

	public SocialBoostBuyOffer[] BuyCards
	{
		get
		{
			return SocialBoostManager.Instance.Data.buyOffers;
		}
	}

	//tells the ui whether to render the drop rates link
	public bool dropRateOn
	{
		get
		{
			bool showDropRates = false;
			if (LootBoxDropRatesManager.Instance && LootBoxDropRatesManager.Instance.isFeatureOn())
			{
				showDropRates = true;
			}
			return showDropRates;
		}
	}

	public void onDropRatesClick()
	{
		LootBoxDropRatesManager.Instance.openUrlForKey("BottleDropRates");
	}

	public void OnConnectionUpdated()
	{
		// Closes the dialog as soon as a connection update finds no connectivity.
		if (!SocialManager.FastConnectivityCheck())
		{
			SVDialog buyDialog = gameObject.GetComponent<SVDialog>();
			if (buyDialog != null)
			{
				buyDialog.CloseDialog(false, false);
			}
		}
	}
}
