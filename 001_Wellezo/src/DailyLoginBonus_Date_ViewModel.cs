using System;
using System.Collections.Generic;


using UnityEngine;




// Note: when implementing functionality for this screen, use ViewModelBase & ProtoViewModelCollection
// In the case of the reward screen we can have a collection of ViewModels in the DailyLoginBonus_Date_ViewModel


public class DailyLoginBonus_Date_ViewModel : ViewModelBase
{
	ProtoDailyLoginSeriesReward_Date lsrDate;
	private string _rewardIcon;

	public delegate void CellClickedHandler(GameObject go);
	
	public string rewardIcon
	{
		get
		{
			// When no single icon was found, such as a table with several rewards or bad input,
			// the mystery box icon is shown.
			return (_rewardIcon == null ? "Mystery_Box_icon" : _rewardIcon);
		}
	}
	
	/// <summary>
	/// Refreshed every second so the cell picks up state changes made somewhere else.
	/// </summary>
	[Observe(ObserveFrequency.Second)]
	public string rewardState
	{
		get
		{
			return lsrDate.state.ToString();
		}
	}
	
	public string rewardCount
	{
		get
		{
			return "x" + lsrDate.rewardCount;
		}
	}
	
	public int rowNumber
	{
		get 
		{
			// Five days per row: day 5 is row 1 and day 6 is row 2.
			int rowNum = (int)Math.Ceiling((double)(lsrDate.day / 5f));
			return rowNum;
		}
	}

	public string rowText
	{
		get 
		{
			return Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T2("Dialogs", "DailyLoginBonus_VisitText") + " " + lsrDate.day; 
		}
	}

	public int daysMissed
	{
		get 
		{
			return DailyLoginBonusManager.Instance.GetDaysMissed();
		}
	}
	
	public BaseReward[] GetRewards
	{
		get
		{
			ProtoDailyLoginSeriesReward_Date p = SVProtoDatabase.GetDataByTypeAndId<ProtoDailyLoginSeriesReward_Date>(lsrDate.id);
			ProtoInventoryItem protoItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(p.rewardId);
			if (null == protoItem)
			{
				// Returns null when the reward id is a plain inventory item; rewards are listed
				// only for loot tables.
				return LootTableManager.Instance.PeekRewards(p.rewardId).ToArray();
			}
			return null;
		}
	}
	
	public static event CellClickedHandler ActiveCellClicked;
	
	protected void RaiseActiveCellClicked(GameObject go)
	{
		if (ActiveCellClicked != null) ActiveCellClicked(go);
	}
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		
		// With bad input lsrDate stays null, and the getters and onClick would then throw.
		if(models.Length < 1 || !(models[0] is ProtoDailyLoginSeriesReward_Date))
		{
			SVDebugLog.SplunkLogError( "DailyLoginBonus_Date_ViewModel.Initialize wrong inputs");
			return;
		}
		
		lsrDate = models[0] as ProtoDailyLoginSeriesReward_Date;
		
		if (lsrDate == null)
		{
			SVDebugLog.SplunkLogError( "DailyLoginBonus_Date_ViewModelinitialize lsrDate NULL");
			return;				
		}
		
		// If the id is not an item, it is read as a loot table.
		IProtoItem protoItem = SVProtoDatabase.GetDataByTypeAndId<IProtoItem>(lsrDate.rewardId);
		
		//the lsrDate has a raffle as a reward this means that we need to select a reward and display it
		if(protoItem == null)
		{
			List<BaseReward> rewards = LootTableManager.Instance.PeekRewards(lsrDate.rewardId);
			
			// raffle table coming with 1 item -> display only one item main list from a raffle table (more than on -> display mystery box)
			if(rewards.Count == 1)
			{
				_rewardIcon = (rewards[0].ProtoItem as ProtoInventoryItem).icon;
			}
		}
		else
		{
			//default case -> sinlge option reward
			_rewardIcon = protoItem.icon;
		}
	}
	
	protected override void OnDestroy()
	{
		// Removes the handler in case the cell is destroyed before its doober lands, so the static
		// event does not keep a dead cell.
		SVDoober.DooberCollected -= DooberCollected; // this should be here

		base.OnDestroy();
	}

	public void onClick()
	{
		// Only an Active cell can be collected; other states ignore the click.
		if (lsrDate.state == ProtoDailyLoginSeriesReward_Date.State.Active)
		{
			ProtoInventoryItem protoItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(lsrDate.rewardId);
			
			if(protoItem == null)
			{
				List<BaseReward> rewards = LootTableManager.Instance.PeekRewards(lsrDate.rewardId);
				//raffle table with more than 1 item
				if(rewards.Count > 1)
				{
					lsrDate.series.CollectRewards(lsrDate.id,gameObject.transform.position);
					// With several possible rewards a reward screen is shown, and the roll happens
					// in onCollectComplete.
					DailyLoginBonusManager.Instance.showRewardScreen(lsrDate.rewardId, onCollectComplete);
				}
				else if(rewards.Count == 1)
				{
					//raffle table with 1 item
					lsrDate.series.CollectRewards(lsrDate.id, gameObject.transform.position);
					SprayUIDoober((rewards[0].ProtoItem as ProtoInventoryItem).id, lsrDate.rewardCount, gameObject.transform.position);
				}
			}
			else
			{
				//default case -> item master id
				lsrDate.series.CollectRewards(lsrDate.id, gameObject.transform.position);
				SprayUIDoober(lsrDate.rewardId, lsrDate.rewardCount, gameObject.transform.position);
			}
			
			// Pushed right away rather than waiting up to a second for the observer.
			NotifyPropertyChanged("rewardState");
		}
	}
	
	private void onCollectComplete()
	{
		if(lsrDate != null)	
		{
			List<BaseReward> garantedRewards = 	LootTableManager.Instance.RollRewards(lsrDate.rewardId);
			if(garantedRewards != null)
			{
				for(int i = 0; i < garantedRewards.Count; i++)
				{
					BaseReward reward = garantedRewards[i];
					if(reward is ItemReward)
					{
						(reward as ItemReward).GrantSilently(false, true, false);
					}
					else if(reward is MarketItemReward)
					{
						if (!(reward as MarketItemReward).Grant()) continue;
					}	
				}
			}
		}

		// The cell click is raised even when lsrDate is null.
		RaiseActiveCellClicked(gameObject);
	}
	
	void SprayUIDoober(string item, int amount, Vector3 position)
	{
		UIHelper.DooberReward(item, amount, position);
		// Subscribes once per spray and unsubscribes in DooberCollected, so the click is raised
		// once per collected doober.
		SVDoober.DooberCollected += DooberCollected;
	}
	
	void DooberCollected(string resourceType)
    {
        SVDoober.DooberCollected -= DooberCollected;
		RaiseActiveCellClicked(gameObject);
    }
}
