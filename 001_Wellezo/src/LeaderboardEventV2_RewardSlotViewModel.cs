/*
 * Backs one reward slot of a leaderboard event tier by holding the event context and tier index
 * passed to Initialize, answering whether that tier is reached, and lazily turning the tier's
 * reward card into a name, icon, amount and hint. The card and icon stay cached until onResetState
 * clears them and raises change notifications, so bound views re-read every getter. Start
 * subscribes to event transitions and Destroy removes that subscription; a transition only
 * refreshes the state name. onSpinRewardsEvent feeds the spinning flag.
 */
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class LeaderboardEventV2_RewardSlotViewModel : ViewModelBase
{
	public bool isFake = false;
	
	private LeaderboardEventV2Manager.EventContext _eventContext = null;
	private int _tierIdx;
	private int _slotIdx;
	private LeaderboardEventV2Manager.EventContext.Reward _rewardCard;
	private bool _rewardsSpinning = false;
	private string _rewardIcon = string.Empty;
	
	
	public LeaderboardEventV2_RewardSlotViewModel()
		: base()
	{}
	
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		// Base initialization has already run, so it happens even when the models are unusable;
		// the context then stays null, and the getters that check it return false, null or 0.
		if (models.Length < 2 || !(models[0] is LeaderboardEventV2Manager.EventContext))
		{
			return;
		}
		
		_eventContext = models[0] as LeaderboardEventV2Manager.EventContext;
		// models[1] must be a boxed int; the unboxing cast throws for any other type.
		_tierIdx = (int)models[1];
	}
	
	
	public void Start()
	{
		// The event is reached through the type rather than an instance, so Destroy has to remove
		// this handler to stop later transitions from reaching this view model.
		EventV2Manager.OnEventTransition += onStateChange;
	}
	
	
	public void Destroy()
	{
		EventV2Manager.OnEventTransition -= onStateChange;
	}
	
	public override void OnDisable ()
	{
		base.OnDisable ();
		NotifyPropertyChanged("isNewlyAttained");
	}
	
	public void onResetState(IEventTypeV2Context context)
	{
		_rewardCard = null;
		_rewardIcon = string.Empty;
		NotifyPropertyChanged("getEventStateName");
		NotifyPropertyChanged("isTierUnlocked");
		NotifyPropertyChanged("getRewardIcon");
		NotifyPropertyChanged("getRewardAmount");
		NotifyPropertyChanged("isNewlyAttained");
		NotifyPropertyChanged("canShowRewardAsUnlocked");
	}
	
	private void onStateChange(IEventTypeV2Context context, EventV2StateBase newState)
	{
		// Only leaderboard contexts trigger a refresh; transitions of other event types are
		// ignored.
		if (context as LeaderboardEventV2Manager.EventContext != null)
		{
			NotifyPropertyChanged("getEventStateName");
		}
	}
	
	public void onSpinRewardsEvent(IEventTypeV2Context context, bool isSpinning)
	{
		_rewardsSpinning = isSpinning;
		NotifyPropertyChanged("isSpinning");
	}
	
	public void onRewardClicked()
	{}
	
	public bool isSpinning
	{
		get
		{
			return _rewardsSpinning;
		}
	}
	
	public bool isNewlyAttained
	{
		get
		{
			return false;
		}
	}
	
	public LeaderboardEventV2Manager.EventContext getEventContext
	{
		get
		{
			return _eventContext;
		}
	}
	
	public string getEventStateName
	{
		get
		{
			string stateName = EventV2Manager.Instance.GetEventStateName(string.Empty);
			return stateName;
		}
	}
	
	public bool isTierUnlocked
	{
		get
		{
			if (_eventContext == null)
			{
				return false;
			}
			
			int tierReached = _eventContext.getTierAttained();
			// With getTierAttained() returning 2, tier indices 0, 1 and 2 report unlocked and tier
			// 3 does not.
			return (_tierIdx <= tierReached);
		}
	}
	
	public string getRewardName
	{
		get
		{
			if (_rewardCard == null)
			{
				// This getter, the hint, the icon and the amount all look up the card by stage and
				// tier; whichever getter runs first fills the shared cached card.
				_rewardCard = _eventContext.GetRewardCardTier(_eventContext.StageIndex, _tierIdx);
			}
			ProtoInventoryItem item = ItemManager.Instance.GetItem(_rewardCard.ItemName);
			return (item == null)? string.Empty : item.GetItemName();
		}
	}
	
	public string getRewardIcon
	{
		get
		{
			if (_eventContext == null)
			{
				return null;
			}
			
			// The icon is resolved once and cached, and an empty cache means not yet resolved,
			// which is why onResetState sets it back to empty.
			if(string.IsNullOrEmpty(_rewardIcon))
			{
				if (_rewardCard == null)
				{
					_rewardCard = _eventContext.GetRewardCardTier(_eventContext.StageIndex, _tierIdx);
				}
				ProtoInventoryItem item = ItemManager.Instance.GetItem(_rewardCard.ItemName);
				IProtoMarketItem marketItem = null;
				ProtoDecoration decoration = null;
				// A card that is not an inventory item is looked up as a market item and takes the
				// market icon instead.
				if (item == null)
				{
					marketItem = SVProtoDatabase.GetDataByTypeAndId<IProtoMarketItem>(_rewardCard.ItemName);
					if (marketItem is ProtoDecoration)
					{
						decoration = marketItem as ProtoDecoration;
					}
					
					_rewardIcon = marketItem.marketIcon;
				}
				else
				{
					_rewardIcon = item.icon;
				}
			}
			
			return _rewardIcon;
		}
	}
	
	public int getRewardAmount
	{
		get
		{
			if (_eventContext == null)
			{
				return 0;
			}
			
			if (_rewardCard == null)
			{
				_rewardCard = _eventContext.GetRewardCardTier(_eventContext.StageIndex, _tierIdx);
			}
			return _rewardCard.Amount;
		}
	}
	
	public string getRewardHintToken 
	{
		get 
		{
			if (_eventContext == null)
			{
				return null;
			}
			
			if (_rewardCard == null)
			{
				_rewardCard = _eventContext.GetRewardCardTier(_eventContext.StageIndex, _tierIdx);
			}
			ProtoInventoryItem item = ItemManager.Instance.GetItem(_rewardCard.ItemName);
			// As with the name, the hint is empty when the item is not found through ItemManager.
			return (item == null)? string.Empty : item.GetHintText(null);
		}
	}
	
	public string getTooltipText
	{
		get
		{
			// The token group is chosen by isTierUnlocked, and the reward name fills the item
			// placeholder.
			string tokenGrouping = (isTierUnlocked)? "WeeklyChallenge_GEM_Reward_Unlocked_Tooltip" : "WeeklyChallenge_GEM_Reward_Locked_Tooltip";
			return ZLoc.T2("Dialogs", tokenGrouping, new object[]{"item", getRewardName});
		}
	}
	
	public int getTierIdx
	{
		get
		{
			return _tierIdx;
		}
	}
	
	public int getSlotIdx
	{
		get
		{
			return _slotIdx;
		}
	}
	
	public bool isSlotRewardable
	{
		get
		{
			// Only slot 0 counts as rewardable, so canShowRewardAsUnlocked holds just for slot 0
			// of a reached tier.
			return (_slotIdx==0);
		}
	}
	
	public bool canShowRewardAsUnlocked
	{
		get
		{
			return isTierUnlocked && isSlotRewardable;
		}
	}
}
