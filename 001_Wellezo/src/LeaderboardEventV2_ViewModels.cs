/*
 * View models for the leaderboard event UI. LeaderBoard_prizeSlot describes one reward tier:
 * Initialize receives the event context and tier index, the reward card for the current stage and
 * that tier is fetched lazily from the context, and its name, icon, amount, hint and tooltip are
 * resolved through ItemManager with SVProtoDatabase as fallback. Start and Destroy add and remove
 * static event and level-up handlers that raise property changes so bound UI rereads values.
 * LeaderboardEventV2_BuildingViewModel exposes the current stage name, cooldown and next-stage
 * readiness, refreshed on transitions, timer ticks and stage-ready notices.
 */
using System;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

public class PhaseOverride : MonoBehaviour
{
	public int phaseIndex;
	public int task;

	private void Start()
	{
	}

	private void Update()
	{
	}
}

public class LeaderBoard_prizeSlot : ViewModelBase
{
	public bool isFake;

	private LeaderboardEventV2Manager.EventContext _eventContext;

	private int _tierIdx;

	private int _slotIdx;

	/// <summary>
	/// Last icon resolved by getRewardIcon; cleared by onResetState.
	/// </summary>
	private string _rewardIcon = string.Empty;

	/// <summary>
	/// Cached card for the current stage and this tier; null means the next getter fetches it
	/// again.
	/// </summary>
	private LeaderboardEventV2Manager.EventContext.Reward _rewardCard;

	private bool _rewardsSpinning;

	public LeaderBoard_prizeSlot()
	{
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		// Expects models[0] as the EventContext and models[1] as a boxed int tier index, which the
		// unboxing cast needs exactly. With fewer models or another type the slot keeps a null
		// context.
		if (models.Length < 2 || !(models[0] is LeaderboardEventV2Manager.EventContext))
		{
			return;
		}
		this._eventContext = models[0] as LeaderboardEventV2Manager.EventContext;
		this._tierIdx = (int)models[1];
	}

	public void Start()
	{
		// These handlers are removed only in Destroy, so the two calls must be paired to keep the
		// static events from holding this slot.
		EventV2Manager.OnEventTransition += new Action<IEventTypeV2Context, EventV2StateBase>(this.onStateChange);
		SVLevelManager.LevelUp += new LevelUpHandler(this.OnLevelUp);
	}

	private void OnLevelUp(SVLevelManager levelManager, ProtoLevel protoLevel)
	{
		// A level-up can change the card for this tier, so icon and amount are reread;
		// getRewardIcon refetches the card itself.
		this.NotifyPropertyChanged("getRewardIcon");
		this.NotifyPropertyChanged("getRewardAmount");
	}

	public void Destroy()
	{
		// Removing a freshly built delegate works because delegates compare equal by target and
		// method.
		EventV2Manager.OnEventTransition -= new Action<IEventTypeV2Context, EventV2StateBase>(this.onStateChange);
		SVLevelManager.LevelUp -= new LevelUpHandler(this.OnLevelUp);
	}

	public override void OnDisable()
	{
		base.OnDisable();
		this.NotifyPropertyChanged("isNewlyAttained");
	}

	public void onResetState(IEventTypeV2Context context)
	{
		// Clearing the cache makes the next getter fetch the card for the new stage; every
		// dependent property is then reported changed.
		this._rewardCard = null;
		this._rewardIcon = string.Empty;
		this.NotifyPropertyChanged("getEventStateName");
		this.NotifyPropertyChanged("isTierUnlocked");
		this.NotifyPropertyChanged("getRewardIcon");
		this.NotifyPropertyChanged("getRewardAmount");
		this.NotifyPropertyChanged("isNewlyAttained");
		this.NotifyPropertyChanged("canShowRewardAsUnlocked");
	}

	private void onStateChange(IEventTypeV2Context context, EventV2StateBase newState)
	{
		// Only leaderboard transitions concern this slot.
		if (context is LeaderboardEventV2Manager.EventContext)
		{
			this.NotifyPropertyChanged("getEventStateName");
		}
	}

	public void onSpinRewardsEvent(IEventTypeV2Context context, bool isSpinning)
	{
		this._rewardsSpinning = isSpinning;
		this.NotifyPropertyChanged("isSpinning");
	}

	public void onRewardClicked()
	{
	}

	public bool isSpinning
	{
		get
		{
			return this._rewardsSpinning;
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
			return this._eventContext;
		}
	}

	public string getEventStateName
	{
		get
		{
			return EventV2Manager.Instance.GetEventStateName(string.Empty);
		}
	}

	public bool isTierUnlocked
	{
		get
		{
			if (this._eventContext == null)
			{
				return false;
			}
			int num = this._eventContext.getTierAttained();
			// Tiers at or below the attained index are unlocked, e.g. attained 1 unlocks tiers 0
			// and 1 but not 2.
			return this._tierIdx <= num;
		}
	}

	public string getRewardName
	{
		get
		{
			if (this._rewardCard == null)
			{
				// The name, hint, icon and amount getters all look up the card by (stage, tier).
				this._rewardCard = this._eventContext.GetRewardCardTier(this._eventContext.StageIndex, this._tierIdx);
			}
			// Inventory items are checked first; market items in the proto database are the
			// fallback, and a ProtoMill uses its own GetItemName.
			ProtoInventoryItem item = ItemManager.Instance.GetItem(this._rewardCard.ItemName);
			IProtoMarketItem protoMarketItem = null;
			if (item == null)
			{
				protoMarketItem = SVProtoDatabase.GetDataByTypeAndId<IProtoMarketItem>(this._rewardCard.ItemName);
				if (protoMarketItem == null)
				{
					// An item found in neither source yields an empty name.
					return string.Empty;
				}
				if (protoMarketItem is ProtoMill)
				{
					return (protoMarketItem as ProtoMill).GetItemName();
				}
				return (protoMarketItem as ProtoData).GetItemName();
			}
			else
			{
				return item.GetItemName();
			}
		}
	}

	public string getRewardIcon
	{
		get
		{
			if (this._eventContext == null)
			{
				return null;
			}
			// Unlike the other getters this refetches the card on every read and stores it, so
			// later name, amount and hint reads use the card for the current stage.
			this._rewardCard = this._eventContext.GetRewardCardTier(this._eventContext.StageIndex, this._tierIdx);
			ProtoInventoryItem item = ItemManager.Instance.GetItem(this._rewardCard.ItemName);
			IProtoMarketItem protoMarketItem = null;
			if (item == null)
			{
				protoMarketItem = SVProtoDatabase.GetDataByTypeAndId<IProtoMarketItem>(this._rewardCard.ItemName);
				this._rewardIcon = protoMarketItem.marketIcon;
			}
			else
			{
				this._rewardIcon = item.icon;
			}
			return this._rewardIcon;
		}
	}

	public int getRewardAmount
	{
		get
		{
			if (this._eventContext == null)
			{
				return 0;
			}
			if (this._rewardCard == null)
			{
				this._rewardCard = this._eventContext.GetRewardCardTier(this._eventContext.StageIndex, this._tierIdx);
			}
			return this._rewardCard.Amount;
		}
	}

	public string getRewardHintToken
	{
		get
		{
			if (this._eventContext == null)
			{
				return null;
			}
			if (this._rewardCard == null)
			{
				this._rewardCard = this._eventContext.GetRewardCardTier(this._eventContext.StageIndex, this._tierIdx);
			}
			ProtoInventoryItem item = ItemManager.Instance.GetItem(this._rewardCard.ItemName);
			// Only inventory items give a hint; market-only items get an empty string.
			return (item != null) ? item.GetHintText(null) : string.Empty;
		}
	}

	public string getTooltipText
	{
		get
		{
			string text = null;
			string id = this._eventContext.ProtoEventV2.id;
			if (!string.IsNullOrEmpty(id))
			{
				// Each of the six stage and tier pairs picks a key suffix numbered stage*3 + tier
				// + 1, e.g. stage 1 tier 1 gives Tooltip5; locked and unlocked keys differ in
				// their prefix. Any other pair leaves text null.
				if (this._tierIdx == 0 && this._eventContext.StageIndex == 0)
				{
					text = id + ((!this.isTierUnlocked) ? "_GEM_Reward_Locked_Tooltip1" : "_PersonalGoal_Unlocked_Tooltip1");
				}
				if (this._tierIdx == 1 && this._eventContext.StageIndex == 0)
				{
					text = id + ((!this.isTierUnlocked) ? "_GEM_Reward_Locked_Tooltip2" : "_PersonalGoal_Unlocked_Tooltip2");
				}
				if (this._tierIdx == 2 && this._eventContext.StageIndex == 0)
				{
					text = id + ((!this.isTierUnlocked) ? "_GEM_Reward_Locked_Tooltip3" : "_PersonalGoal_Unlocked_Tooltip3");
				}
				if (this._tierIdx == 0 && this._eventContext.StageIndex == 1)
				{
					text = id + ((!this.isTierUnlocked) ? "_GEM_Reward_Locked_Tooltip4" : "_PersonalGoal_Unlocked_Tooltip4");
				}
				if (this._tierIdx == 1 && this._eventContext.StageIndex == 1)
				{
					text = id + ((!this.isTierUnlocked) ? "_GEM_Reward_Locked_Tooltip5" : "_PersonalGoal_Unlocked_Tooltip5");
				}
				if (this._tierIdx == 2 && this._eventContext.StageIndex == 1)
				{
					text = id + ((!this.isTierUnlocked) ? "_GEM_Reward_Locked_Tooltip6" : "_PersonalGoal_Unlocked_Tooltip6");
				}
			}
			// The reward name fills the item placeholder of the localized text.
			return ZLoc.T2("Dialogs", text, new object[]
			{
				"item",
				this.getRewardName
			});
		}
	}

	public int getTierIdx
	{
		get
		{
			return this._tierIdx;
		}
	}

	public int getSlotIdx
	{
		get
		{
			return this._slotIdx;
		}
	}

	public bool isSlotRewardable
	{
		get
		{
			// Only slot 0 can show its reward as unlocked.
			return this._slotIdx == 0;
		}
	}

	public bool canShowRewardAsUnlocked
	{
		get
		{
			return this.isTierUnlocked && this.isSlotRewardable;
		}
	}
}

public class LeaderboardEventV2_BuildingViewModel : EventV2BuildingViewModel
{
	public LeaderboardEventV2_BuildingViewModel()
	{
	}

	/// <summary>
	/// Each subscription here has a matching removal in UnsubscribeFromEvents; both call the base
	/// first.
	/// </summary>
	public override void SubscribeToEvents()
	{
		base.SubscribeToEvents();
		EventV2Manager.OnEventTransition += new Action<IEventTypeV2Context, EventV2StateBase>(this.OnEventTransition);
		SVGameNotifications.UITimerUpdate += new Action(this.OnUITimerUpdated);
		LeaderboardEventV2CoolDownState.OnStageReadyToStart += new Action<int>(this.OnStageReadyToStart);
	}

	private void OnStageReadyToStart(int stageIndex)
	{
		// The value is recomputed through CanStartStageByIndex on read, so the stage index
		// argument is not needed.
		this.NotifyPropertyChanged("canStartNextStage");
	}

	public override void UnsubscribeFromEvents()
	{
		base.UnsubscribeFromEvents();
		EventV2Manager.OnEventTransition -= new Action<IEventTypeV2Context, EventV2StateBase>(this.OnEventTransition);
		SVGameNotifications.UITimerUpdate -= new Action(this.OnUITimerUpdated);
		LeaderboardEventV2CoolDownState.OnStageReadyToStart -= new Action<int>(this.OnStageReadyToStart);
	}

	private void OnEventTransition(IEventTypeV2Context context, EventV2StateBase newState)
	{
		if (context is LeaderboardEventV2Manager.EventContext)
		{
			this.NotifyPropertyChanged("getStageName");
			this.NotifyPropertyChanged("isStageCooldownBeforeStart");
		}
	}

	/// <summary>
	/// Each UI timer tick rereads the stage name and cooldown flag so time-based changes show
	/// without a transition.
	/// </summary>
	private void OnUITimerUpdated()
	{
		this.NotifyPropertyChanged("getStageName");
		this.NotifyPropertyChanged("isStageCooldownBeforeStart");
	}

	public string getStageName
	{
		get
		{
			LeaderboardEventV2Manager.EventContext eventContext = this._eventContext as LeaderboardEventV2Manager.EventContext;
			if (eventContext == null)
			{
				this.LogError("Leaderboard event v2 context is null");
				return string.Empty;
			}
			LeaderboardStage currentStageData = eventContext.CurrentStageData;
			if (currentStageData != null)
			{
				return currentStageData.id;
			}
			// NA marks a context that has no current stage data.
			return "NA";
		}
	}

	public bool isStageCooldownBeforeStart
	{
		get
		{
			LeaderboardEventV2Manager.EventContext eventContext = this._eventContext as LeaderboardEventV2Manager.EventContext;
			if (eventContext == null)
			{
				this.LogError("Leaderboard event v2 context is null");
				return false;
			}
			// True while the event is active for this player but no stage has begun, which the
			// manager reports as a negative stage index.
			return EventV2Manager.IsEventActiveForMeStatic(eventContext.ID) && LeaderboardEventV2Manager.getEventV2LeaderboardStageIndex(eventContext.ID) < 0;
		}
	}

	public bool canStartNextStage
	{
		get
		{
			LeaderboardEventV2Manager.EventContext eventContext = this._eventContext as LeaderboardEventV2Manager.EventContext;
			if (eventContext == null)
			{
				this.LogError("Leaderboard event v2 context is null");
				return false;
			}
			// Asks the context whether the stage after the current one may start.
			return eventContext.CanStartStageByIndex(eventContext.GetNextStageIndex());
		}
	}
}
