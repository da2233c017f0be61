/*
 * Holds the state of one watch-to-earn reward wheel: twelve rolled prizes, their shuffled layout
 * on the wheel, the slot last won, a daily view count and a game state machine. GenerateRewards
 * rolls the prizes and lays them out, SpinWheel picks the winning slot, and ChangeState walks the
 * states, counting a view after COLLECT and rerolling prizes while views remain. Every change is
 * broadcast through the static ChangeStateEvent, which all instances share, and the state is saved
 * and restored through the blob dictionary pair.
 */
using UnityEngine;
using System.Collections.Generic;
using Wellezo.Core.Util;
using Wellezo.Dravalin;

public class RewardWheelModel
{
	private const int JACKPOT_SLOT = 12;

	/// <summary>
	/// The declared order matters because ChangeState advances most states with ++, which moves to
	/// the next declared value.
	/// </summary>
	public enum GameState
	{
		INITIALIZE,
		WATCHVIDEO,
		SPIN,
		SPINNING,
		DETERMINING_PRIZE,
		COLLECT,
		PREPARE_NEWGAME,
		GETMORESPINS

	}

	public enum WheelType
	{
		GAMEBOARD,
		QUEST,
		DLB
	}

	private GameState _currentState;
	
	public GameState CurrentState {
		get {
			return _currentState;
		}
	}

	public const int NUM_POTENTIAL_REWARDS = 12;
	private const string WEIGHTED_LOOT_TABLE_LIST = "ads_reward_wheel_list";
	public const string W2E_GAME_DECK_SETTING = "W2EGameDeck";
	public const string DEFAULT_LOOT_REWARD = "coin";
	public const int DEFAULT_LOOT_REWARD_AMOUNT = 30;
	/// <summary>
	/// The part before the comma is the slot forced on the first view, and the part after is its
	/// chance out of 100.
	/// </summary>
	private const string FIRST_ROLL_SLOT_CHANCE = "4,80";
	
	/// <summary>
	/// One prize dictionary per slot, indexed by slot number minus one, so slot 1 is element 0.
	/// </summary>
	private List<Dictionary<string, int>> _rewardsList = new List<Dictionary<string, int>>(NUM_POTENTIAL_REWARDS);

	private int _numViews;

	public int NumViews
	{
		get
		{
			return _numViews;
		}
	}

	/// <summary>
	/// -1 means no slot has been won yet; ChangeState puts it back to -1 in GETMORESPINS.
	/// </summary>
	private int _lastSlotWon = -1;
	public int LastSlotWon {
		get {
			return _lastSlotWon;
		}
	}

	/// <summary>
	/// Maps the won slot number to its 1-based position on the wheel face. Example: placements
	/// [8,3,1,...] with slot 1 won gives index 2, so 3 is returned; a slot not in the list returns
	/// the raw slot number.
	/// </summary>
	public int PlacementLastSlotWon
	{
		get
		{
			int returned = _lastSlotWon;
			for(int i = 0; i < _randRewardsPlacements.Count; i++)
			{
				if (_randRewardsPlacements[i] == _lastSlotWon)
				{
					returned = i+1;
					break;
				}
			}
			return returned;
		}
	}

	/// <summary>
	/// Together with _gemPlacements these cover slot numbers 1 to 12 once each. Both arrays are
	/// shuffled in place by GenerateRewards, so each shuffle starts from the previous order.
	/// </summary>
	private int[] _otherRewardPlacements = new int[8] {1,2,3,5,6,8,9,11};
	private int[] _gemPlacements = new int[4] {4,7,10,12};

	private WheelType _wheelType = WheelType.GAMEBOARD;
	public WheelType Type
	{
		get
		{
			return _wheelType;
		}
	}

	public RewardWheelModel(WheelType wheelType)
	{
		_wheelType = wheelType;
	}
	
	public static event System.Action<GameState> ChangeStateEvent;
	
	private long _lastViewTimeStamp = 0;
	private bool _firstSpin = true;
	public bool FirstSpin { get { return _firstSpin;} }

	private List<int> _randRewardsPlacements;
	public List<int> RandRewardsPlacements{ get { return _randRewardsPlacements;} }

	public int MaxViews 
	{
		get
		{
			// Each wheel type reads its own daily view limit from the settings database.
			if (Type == WheelType.GAMEBOARD)
				return (int)SVProtoDatabase.GetSetting("W2EGBViews");
			if (Type == WheelType.QUEST)
				return (int)SVProtoDatabase.GetSetting("W2EQViews");
			if (Type == WheelType.DLB)
				return (int)SVProtoDatabase.GetSetting("W2EDLBViews");
			return DEFAULT_MAX_VIEWS;
		}
	}

	private const int DEFAULT_MAX_VIEWS = 4;
	
	public void AdminReset()
	{
		// Clears the view count and its timestamp before returning the state to WATCHVIDEO, so the
		// next HasViews check allows a spin.
		ForceResetViews();
		
		ResetGame();
	}
	
	public void ForceResetViews()
	{
		_lastViewTimeStamp = 0;
		_numViews = 0;
	}
	
	public void SetToInitialize()
	{
		_currentState = GameState.INITIALIZE;
	}
	
	public void ResetGame()
	{
		_currentState = GameState.WATCHVIDEO;
	}
	
	public void IncrementViews()
	{
		_numViews++;
		// The timestamp lets HasViews and GetViewsAvailable treat views from a previous day as
		// unused.
		_lastViewTimeStamp = SVTime.CurrentUnix();
		AdsPlatformManager.Instance.RaiseUpdateViews();
	}
	
	public void SpinWheel()
	{
		// A spin with no prizes rolls them first so GetSlotLootRewards has something to return.
		if (_rewardsList == null || _rewardsList.Count == 0)
		{
			GenerateRewards();
			SVDebugLog.SplunkLog("Rewards empty while trying to spin the wheel", "Ads RewardWheel");
		}
		
		bool setToCommon = false;
		string[] firstViewSlotChance = FIRST_ROLL_SLOT_CHANCE.Split(',');

		if (_numViews == 0)
		{
			int chanceOfSpawn = int.Parse(firstViewSlotChance[1]);
			// Random.Range with ints returns 0 to 99, so a threshold of 80 wins on 80 of the 100
			// outcomes.
			int randomChance = Random.Range(0, 100);
			if (randomChance < chanceOfSpawn)
			{
				setToCommon = true;
				_lastSlotWon = int.Parse(firstViewSlotChance[0]);
			}
		}
		
		if (!setToCommon)
		{
			string rouletteDeck = (string)SVProtoDatabase.GetSetting(RewardWheelModel.W2E_GAME_DECK_SETTING);
			ProtoRandomCard chosenCard = DecksOfCardsManager.Instance.GetCardByRandomChance(rouletteDeck);
			if (chosenCard == null)
			{
				SVDebugLog.SplunkLog("Slot could not be selected from Card Deck=" + rouletteDeck, "Ads RewardWheel");
				// A missing card falls back to the same forced slot used for the first view.
				_lastSlotWon = int.Parse(firstViewSlotChance[0]);
			}
			else
			{
				_lastSlotWon = GetSlotNumber(chosenCard.item);
			}
		}
		
		// The jackpot is only logged here; the first prize entry gives the item and amount, which
		// the format string prints amount first.
		if (_lastSlotWon == JACKPOT_SLOT)
		{
			Dictionary<string, int> jackpotPrize = GetSlotLootRewards(_lastSlotWon);
			string itemId = string.Empty;
			int itemAmount = 0;
			foreach (KeyValuePair<string, int> loot in jackpotPrize)
			{
				itemId = loot.Key;
				itemAmount = loot.Value;
				break;
			}
			SVDebugLog.SplunkLog(string.Format("Watch To Earn - {0} has won the jackpot! " +
			                                   "Total of {2} {1}s Won", Legacy.Wellezo.Dravalin.DapiClientV2.Singleton.CurrentSessionObject.PlayerId, itemId, itemAmount));
		}
	}
	
	private int GetSlotNumber(string slotName)
	{
		int slotNumber = -1;
		// Takes the first run of digits in the card item, so "slot7" gives 7. When no digits are
		// found TryParse sets the result to 0, which GetSlotLootRewards treats as invalid and
		// answers with the default prize.
		if(!int.TryParse(System.Text.RegularExpressions.Regex.Match(slotName,@"\d+").Value, out slotNumber))
		{
			SVDebugLog.SplunkLog("Could not get a slot number from " + slotName, "Ads RewardWheel");
		}
		return slotNumber;
	}
	
	public KeyValuePair<string, int> GetSlotFirstLoot(int slotNumber)
	{
		//Default this just in case
		KeyValuePair<string, int> firstLoot = new KeyValuePair<string, int>(DEFAULT_LOOT_REWARD, DEFAULT_LOOT_REWARD_AMOUNT);
		Dictionary<string, int> lootRewards = GetSlotLootRewards(slotNumber);
		if (lootRewards != null && lootRewards.Count > 0)
		{
			// The first entry in the dictionary's enumeration order is taken as the slot's
			// headline prize.
			foreach (KeyValuePair<string, int> kvp in lootRewards)
			{
				firstLoot = kvp;
				break;
			}
		}
		return firstLoot;
	}
	
	public bool CollectRewardLoot(string lootId, int amount)
	{
		bool itemGranted = false;
		// The id is tried as an inventory item first, then as a market item; if neither exists
		// nothing is granted and false is returned.
		ProtoInventoryItem protoItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(lootId);
		if (protoItem == null)
		{
			IProtoMarketItem protoMarketItem = SVProtoDatabase.GetDataByTypeAndId<IProtoMarketItem>(lootId);
			if (protoMarketItem == null)
			{
				SVDebugLog.SplunkLog("RewardWheelModel.CollectRewadLoot function failed.", "Ads RewardWheel");
			}
			else
			{
				MarketItemReward marketItemReward = new MarketItemReward(protoMarketItem.cardDataProtoId, amount);
				itemGranted = marketItemReward.Grant(true);
			}
		}
		else
		{
			ItemReward reward = new ItemReward(protoItem.id, amount, 0 /* rarity */);
			reward.GrantSilently(true, false, false);
			itemGranted = reward.Granted;
		}
		return itemGranted;
	}
	
	public Dictionary<string, int> GetSlotLootRewards(int slotNumber)
	{
		Dictionary<string, int> returned = new Dictionary<string, int>(){{DEFAULT_LOOT_REWARD, DEFAULT_LOOT_REWARD_AMOUNT}};
		// Valid slots run from 1 to the number of rolled prizes. The stored dictionary itself is
		// returned, so a caller that changes it changes the wheel's prize.
		if (_rewardsList != null && slotNumber > 0 && _rewardsList.Count >= slotNumber && _rewardsList[slotNumber-1] != null)
		{
			returned = _rewardsList[slotNumber-1];
		}
		else
		{
			SVDebugLog.SplunkLog("Invalid loot rewards in GetSlotLootRewards(" + slotNumber + "); " +
			                     "failed setting default reward instead", "Ads RewardWheel");
		}
		return returned;
	}
	
	private bool _retryGenerate = true;
	public bool RetryGenerate
	{
		get
		{
			return _retryGenerate;
		}
	}
	public List<Dictionary<string, int>> GenerateRewards()
	{
		_rewardsList.Clear();
		// Cleared up front and set again if any roll comes back empty, so it ends true when at
		// least one slot fell back to the default prize.
		_retryGenerate = false;
		
		int idx = 0;
		WeightedProtoIdList list = new WeightedProtoIdList(WEIGHTED_LOOT_TABLE_LIST);
		for (int i = idx; i < NUM_POTENTIAL_REWARDS; ++i)
		{
			Dictionary<string, int> lootRewards = GetLootRewards(WEIGHTED_LOOT_TABLE_LIST, list);
			if (lootRewards.Count == 0)
			{
				SVDebugLog.SplunkLog("LootTable( ads_reward_wheel_list) is returning empty rewards.\n" +
				                     "Fallback to Default Loot.", "Ads RewardWheel");
				// An empty roll still fills its slot, which keeps the list at exactly 12 entries.
				lootRewards.Add(DEFAULT_LOOT_REWARD, DEFAULT_LOOT_REWARD_AMOUNT);
				_retryGenerate = true;
			}
			_rewardsList.Add(lootRewards);
		}
		
		Shuffle.InPlaceShuffle(_otherRewardPlacements);
		Shuffle.InPlaceShuffle(_gemPlacements);
		// Placements are rebuilt after the shuffle so the new order takes effect.
		GenerateRewardPlacements();

		return _rewardsList;
	}
	
	private void GenerateRewardPlacements()
	{
		_randRewardsPlacements = new List<int>();
		
		for(int i = 0; i < _otherRewardPlacements.Length; i++)
		{
			_randRewardsPlacements.Add(_otherRewardPlacements[i]);
		}
		
		// Inserting in this order puts the gem slots at positions 3, 6, 9 and 11 of the final
		// 12-item list: each insert lengthens the list by one before the next, and the last insert
		// lands at the end.
		_randRewardsPlacements.Insert(3, _gemPlacements[0]);
		_randRewardsPlacements.Insert(6, _gemPlacements[1]);
		_randRewardsPlacements.Insert(9, _gemPlacements[2]);
		_randRewardsPlacements.Insert(11, _gemPlacements[3]);
	}
	
	private Dictionary<string, int> GetLootRewards(string weightedListProtoId, WeightedProtoIdList list)
	{
		// Each call takes the next entry from the weighted list, so the twelve slots can roll from
		// different loot tables.
		string lootTableId = list.GetNextLightestEntry();
		LootArgs lootArgs = new LootArgs(lootTableId);
		Dictionary<string, int> lootRewards = LootTableManager.Instance.RollDoobers(lootArgs, null);
		return lootRewards;
	}
	
	private SchedulerProcess _raiseEventProcess = null;
	private void KillProcesses()
	{
		if (_raiseEventProcess != null)
		{
			_raiseEventProcess.Kill();
			_raiseEventProcess = null;
		}
	}
	
	private void onRaiseChangeEventProcess(SchedulerProcess process)
	{
		// Reports the state at the moment the delay ends, not the state held when ChangeState
		// scheduled it.
		RaiseChangeStateEvent(_currentState);
		KillProcesses();
	}
	
	public void RaiseChangeStateEvent(GameState state)
	{
		if (ChangeStateEvent != null)
		{
			ChangeStateEvent(state);
		}
	}
	
	public void StartNewGame()
	{
		// ChangeState advances straight out of INITIALIZE, so listeners are told WATCHVIDEO.
		_currentState = GameState.INITIALIZE;
		ChangeState();
	}
	
	public void SetRanOutOfViews()
	{
		_currentState = GameState.GETMORESPINS;
		ChangeState();
	}
	
	
	/// <summary>
	/// Returns false only when the wheel ends in GETMORESPINS. With a non-zero delay the event is
	/// raised later by the scheduler, but the save request is made at once in either case.
	/// </summary>
	public bool ChangeState(int raiseEventDelayMs = 0)
	{
		switch(_currentState)
		{
		case GameState.INITIALIZE:
			_currentState++;
			break;
		case GameState.WATCHVIDEO:
			_currentState++;
			break;
		case GameState.SPIN:
			_currentState++;
			break;
		case GameState.SPINNING:
			_firstSpin = false;
			_currentState++;
			break;
		case GameState.DETERMINING_PRIZE:
			_currentState++;
			break;
		case GameState.COLLECT:
			// IncrementViews runs before HasViews, so the view just finished counts toward the
			// daily limit. Example: with a limit of 4 and 3 earlier views today, the count becomes
			// 4 and the wheel moves to GETMORESPINS.
			IncrementViews(); //this is the last state of a game - so increment the spins you've had
			if (HasViews()) //still got views, generate and prepare a new game
			{
				GenerateRewards();
				_currentState = GameState.PREPARE_NEWGAME;
			}
			else //ran out of views, get a mainboard one now
			{
				_currentState = GameState.GETMORESPINS;
			}
			break;
		case GameState.PREPARE_NEWGAME:
			_currentState++;
			break;
		case GameState.GETMORESPINS:
			// GETMORESPINS does not advance; it only clears the won slot.
			_lastSlotWon = -1;
			break;
		}
		
		if (raiseEventDelayMs == 0)
		{
			RaiseChangeStateEvent(_currentState);
		}
		else
		{
			Scheduler scheduler = SchedulerManager.Instance.Scheduler();
			_raiseEventProcess = scheduler.CancellableOneTimeCallbackRelative(raiseEventDelayMs, onRaiseChangeEventProcess);
		}
		
		SVGameManager.RequestSaveUserBlob();
		
		return _currentState != GameState.GETMORESPINS;
	}
	
	public string GetRewardItem()
	{
		return DEFAULT_LOOT_REWARD;
	}
	
	public int GetRewardAmount()
	{
		return DEFAULT_LOOT_REWARD_AMOUNT;
	}
	
	public int GetViewsAvailable()
	{
		int viewsUsed = _numViews;
		// Views last made before today's start count as none used, but the count itself is left
		// alone; HasViews is the one that clears it. Example: limit 4 with 3 views yesterday gives
		// 4.
		if (_lastViewTimeStamp <= SVTime.DayStartSeconds())
		{
			viewsUsed = 0;
		}
		return MaxViews - viewsUsed;
	}
	
	public bool HasViews()
	{
		// On the first check of a new day the count is reset, and a quest wheel that was used also
		// has its quest reset.
		if (_lastViewTimeStamp <= SVTime.DayStartSeconds())
		{
			if (_numViews > 0 && _wheelType == WheelType.QUEST)
			{
				ProtoQuest questReset = RewardWheelManager.Instance.GetQuest();
				if (questReset != null)
					SVQuestManager.Instance.ResetQuest(questReset, false);
			}
			_numViews = 0;
		}
		return _numViews < MaxViews;
	}
	
	public BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary saveData = new BlobSaveDictionary();
		
		saveData.Add("lastViewTime", _lastViewTimeStamp);
		saveData.Add("numViews", _numViews);
		saveData.Add("lsw", _lastSlotWon);
		saveData.Add("cs", (int)_currentState);
		
		BlobSaveList prl = new BlobSaveList();
		// At most 12 prize slots are written, and the amounts are stored as strings.
		int rewardsNeeded = _rewardsList.Count < NUM_POTENTIAL_REWARDS ? _rewardsList.Count : NUM_POTENTIAL_REWARDS;
		for (int i = 0; i < rewardsNeeded; i++)
		{
			BlobSaveDictionary rewards = new BlobSaveDictionary();
			foreach (KeyValuePair<string, int> kvp in _rewardsList[i])
			{
				rewards.Add(kvp.Key, kvp.Value.ToString());
			}
			prl.Add(rewards);
		}
		saveData.Add("prl", prl);
		
		if (_randRewardsPlacements != null)
		{
			saveData.Add("rwp", new BlobSaveList(_randRewardsPlacements.GetEnumerator(), true));
		}
		
		return saveData;
	}
	
	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		if (membersAndValues != null)
		{
			// Each missing key keeps the field's current value.
			_lastViewTimeStamp = WellezoUtil.GetOrDefault<long>(membersAndValues, "lastViewTime", _lastViewTimeStamp);
			_numViews = WellezoUtil.GetOrDefault<int>(membersAndValues, "numViews", _numViews);
			_lastSlotWon = WellezoUtil.GetOrDefault<int>(membersAndValues, "lsw", _lastSlotWon);
			_currentState = (GameState)WellezoUtil.GetOrDefault<int>(membersAndValues, "cs", (int)_currentState);
			
			List<Dictionary<string, object>> rewardsList = WellezoUtil.GetList<Dictionary<string, object>>(membersAndValues, "prl");
			if (rewardsList != null)
			{
				_rewardsList.Clear();
				int rewardsNeeded = rewardsList.Count < NUM_POTENTIAL_REWARDS ? rewardsList.Count : NUM_POTENTIAL_REWARDS;
				for (int i = 0; i < rewardsNeeded; i++)
				{
					Dictionary<string, int> rewards = new Dictionary<string, int>();
					Dictionary<string, object> blobRewards = rewardsList[i];
					foreach (KeyValuePair<string, object> kvp in blobRewards)
					{
						// Amounts saved as strings by GetBlobDataToSave are converted back to int
						// here.
						rewards[kvp.Key] = System.Convert.ToInt32(kvp.Value);
					}
					_rewardsList.Add(rewards);
				}
				// A partial prize list marks the wheel for another generation.
				if (_rewardsList.Count == NUM_POTENTIAL_REWARDS)
				{
					_retryGenerate = false;
				}
				else
				{
					_retryGenerate = true;
				}
			}
			
			_randRewardsPlacements = WellezoUtil.GetList<int>(membersAndValues, "rwp");
			// When no placements were saved, they are rebuilt from the current order of the two
			// placement arrays.
			if (_randRewardsPlacements == null)
				GenerateRewardPlacements();
		}
	}
}
