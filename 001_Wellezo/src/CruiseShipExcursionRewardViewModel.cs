/// <summary>
/// Grants the excursion-complete rewards once, either on an explicit collect or when the dialog
/// closes, and then tracks them. CollectRewards walks the reward list from the manager and grants
/// item and market rewards. It also logs currency inflow and makes child reward cells drop their
/// visuals. Finally it records the happiness bonus against the current cruise and club. The
/// _isCollected flag is what stops OnDialogClosing from granting a second time.
/// </summary>
public class CruiseShipExcursionRewardViewModel : CruiseShipViewModelBase
{
	private bool _isCollected;

	public CruiseShipExcursionRewardViewModel()
	{
	}

	public void Start()
	{
		if (!IsInitialized)
		{
			Initialize(null, null);
		}
	}
		
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
	}

	public BaseReward[] GetRewards
	{
		get { return CruiseShipManager.Instance.GetExcursionCompleteReward().ToArray(); }
	}

	public void OnDialogClosing()
	{
		if (!_isCollected)
		{
			CollectRewards();
		}
	}

	public void CollectRewards()
	{
		// Set before granting, so a later close does not collect again.
		_isCollected = true;
		int bonusHappiness = 0; //To store the total happiness earned as bonus.

		foreach(BaseReward rewardToGive in GetRewards)
		{
			if(rewardToGive is ItemReward)
			{
				ItemReward rewardItem = rewardToGive as ItemReward;
				rewardItem.GrantSilently(true, true, false);
				if (rewardItem.ItemId == "happiness")
				{
					// Assigned rather than summed, so with several happiness rewards only the last
					// one's quantity is tracked.
					bonusHappiness = rewardItem.Quantity;
				}
			}
			else if (rewardToGive is MarketItemReward)
			{
				(rewardToGive as MarketItemReward).Grant(false);
			}
			
			if(rewardToGive.ItemId == GameProtoDatabase.GetHardCostCurrencyName() || rewardToGive.ItemId == GameProtoDatabase.GetSoftCostCurrencyName() || GameProtoDatabase.IsSpecialCurrency(rewardToGive.ItemId))
			{
				StatManager.Instance.TrackEconomy(rewardToGive.Quantity, rewardToGive.ItemId, "inflow", "cruise", "excursion_bonus", null, null);
			}
		}

		//Shake it off
		ItemRewardCellViewModel[] views = GetComponentsInChildren<ItemRewardCellViewModel>();
		for (int i = 0; i < views.Length; i++)
		{
			views[i].DropDoober(false);
		}

		if (cpf != null && cpf.CurrentCruise != null)
		{
			StatManager.Instance.TrackCount("game_actions", "happiness", "excursion_bonus", string.Empty, cpf.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, bonusHappiness);
		}
	}
}
