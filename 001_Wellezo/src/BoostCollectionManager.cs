/*
 * Tracks a player's personal boost collection quest and keeps up to three earned tier rewards,
 * each with its own expiry. Awake hooks experiment, quest and entity-load notifications and
 * registers with the user blob. Quest events capture the quest object, fill a reward slot on
 * completion and record the last result, while OnEntitiesLoaded reports streak, goal and held
 * rewards as stats. The static fields and timestampBoostedTill are written to and restored from
 * the save blob, and static expression functions expose those saved values. isFeatureOn gates the
 * stats on an experiment, the social boost feature and a level threshold.
 */
using UnityEngine;
using System.Collections.Generic;

/*
    Manager for handling personal boost collection quest and rewards.
 */
public class BoostCollectionManager : MonoBehaviour, IUserBlobCallbacks2
{
    /// <summary>
    /// Set by the constructor and cleared in OnDestroy; the HUD view models null-check it before
    /// reading.
    /// </summary>
    public static BoostCollectionManager Instance;
    public delegate void BoostPointsAddedHandler(int addedPoints);
    /// <summary>
    /// Static, so subscribers hear about points from whichever manager calls boostUsed; the
    /// argument is the points looked up for the used rarity.
    /// </summary>
    public static event BoostPointsAddedHandler OnBoostPointsAdded;

    public BoostCollectionManager()
    {
        // The exact-type test stops a subclass instance from taking the singleton; only a plain
        // BoostCollectionManager registers itself.
        if (this.GetType() == typeof(BoostCollectionManager))
        {
            Instance = this;
        }
    }

    protected static void RaiseOnBoostPointsAdded(int addedPoints)
    {
        // Guards the no-subscriber case, where invoking the null event would throw.
        if (OnBoostPointsAdded != null)
        {
            OnBoostPointsAdded(addedPoints);
        }
    }

    public enum BoostCollectionRewardTypes 
	{
		/// <summary>
		/// A reward gets Empty when its saved type is missing, or when the quest's reward item
		/// matches none of the three tier ids.
		/// </summary>
		Empty = 0,
		Bronze = 1,
		Silver = 2,
		Gold = 3
	}

	/// <summary>
	/// Three reward slots, with null marking a free one: completion fills the first null slot,
	/// expiry sweeps reset slots to null, and the save blob stores only filled slots.
	/// </summary>
	public BoostCollectionReward[] collectedRewards = new BoostCollectionReward[3];

	public const string BOOST_COLLECTION_EASY_INV_ID = "Boost_Collection_Bronze_Reward";
	public const string BOOST_COLLECTION_MED_INV_ID = "Boost_Collection_Silver_Reward";
	public const string BOOST_COLLECTION_HARD_INV_ID = "Boost_Collection_Gold_Reward";
	/// <summary>
	/// Three-state result of the last quest: -1 not yet known, 0 expired unfinished, 1 expired
	/// complete.
	/// </summary>
	static int _wasLastBoostCollectionWin = -1;
	private const string BOOST_COLLECTION_EXPERIMENT = "tt_boost_collection_onoff";
	public const string BOOST_COLLECTION_SETTING_PREFIX = "BoostCollectionPoints";
	bool isInitialized = false;
	public ProtoQuest bcQuest;
	public const string BOOST_COLLECTION_QUEST_SERIES_ID = "Boost_Collection_Series";
	public const string BOOST_COLLECTION_QUEST_ID = "Boost_Collection_Series_01";
	/// <summary>
	/// Streak thresholds for stat labels: with these values a streak of 1 to 3 is bronze, 4 to 19
	/// silver and 20 or more gold, and 0 or less also reports bronze.
	/// </summary>
	private static int silverStreakCount=4;
	private static int goldStreakCount=20;
	public const string winStreakFlagName = "DQBCWinStreak";
	public const long expiryTimeForEachReward = 777600;		//= 9 days = 14400 secs ( the BC easy time duration)* 54 (record number of times to be boosted within the DQBC easy)
	public const int easyTimeDuration = 14400;


	public bool isPlayerCurrentlyUsingReward
	{
		get
		{
			bool isUsingReward = false;
			// Strict comparison: at the exact second the boost ends, the player no longer counts
			// as using it.
			if(SVTime.CurrentUnix() < timestampBoostedTill)
			{
				isUsingReward = true;
			}
			return isUsingReward;
		}
	}

	static int _previousPointsCount = 0;
	/// <summary>
	/// Kept as an int so it can go into the save blob under "nqs"; hasSeenQuestUI reads any
	/// non-zero value as true.
	/// </summary>
	static int _nextQuestSeen = 0;

	public bool hasSeenQuestUI
	{
		get
		{
			return _nextQuestSeen != 0;
		}
		set
		{
			_nextQuestSeen = value ? 1 : 0;
		}
	}
    public int BoostPoints
    {
        get
        {
            var points = 0;
            if (bcQuest != null)
            {
                points = bcQuest.tasks[0].runtimeProgress;
            }
            return points;
        }
    }
    public int BoostPointsToCollect
    {
        get
        {
            var points = 0;
            if (bcQuest != null)
            {
                points = bcQuest.tasks[0].amount;
            }
            return points;
        }
    }
    public float normalizedPointsCollected 
	{
		get
		{
            var points = 0f;
            if (bcQuest == null)
            {
                points = 1f;
            }
            else
            {
                // Example: 30 of 60 points gives 0.5. A completed quest reports 1 whatever its
                // counters say, and with no quest the value also reads full.
                points = bcQuest.runtimeState == ProtoQuestState.Complete ? 1f : (float)BoostPoints / BoostPointsToCollect;
            }
            return points;
		}
	}
	/// <summary>
	/// Unix seconds until which a boost is active; saved under "tsbt" and read by
	/// isPlayerCurrentlyUsingReward and both HUD view models.
	/// </summary>
	public long timestampBoostedTill = 0;

	public void Awake()
	{
		// Each of these subscriptions is removed again in OnDestroy.
		EosManager.Instance.ExperimentsInitialized += EOSMananger_ExperimentsIntialized;
		SVEngineNotifications.QuestEvent += SVEngineNotifications_QuestEvent;
        SVEngineNotifications.QuestCompleteEvent += SVEngineNotifications_QuestCompleteEvent;
		SVEntityChunkManager.LoadAddedEntitiesComplete += OnEntitiesLoaded;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	public void OnEntitiesLoaded()
	{
		// Stats are sent only while the feature is on.
		if(isFeatureOn())
		{
            // Same streak classification as in the quest handler: a streak of 5 is at least 4 but
            // below 20, so it reports silver with value 5.
            int streak = InventoryHelper.GetFlag(winStreakFlagName);
            string streakWinType = "bronze";
            if (streak > 0)
            {
                if (streak < silverStreakCount)
                {
                    streakWinType = "bronze";
                }
                else if (streak < goldStreakCount)
                {
                    streakWinType = "silver";
                }
                else
                {
                    streakWinType = "gold";
                }
            }
            StatManager.Instance.TrackCount("game_stats", "personal_boost", "streak", streakWinType, streak);

			// Without a quest BoostPointsToCollect is 0, so the goal label becomes "no_goal" with
			// value 0.
			string target = BoostPointsToCollect > 0 ? BoostPointsToCollect.ToString() : "no_goal";
			StatManager.Instance.TrackCount("game_stats", "personal_boost", "goal", target, BoostPointsToCollect);
			StatManager.Instance.TrackCount("game_stats", "personal_boost", "current_boost_points", BoostPoints.ToString(), BoostPoints);

			int bronzeCount = 0;
			int silverCount = 0;
			int goldCount = 0;
			for(int i = 0; i < collectedRewards.Length; i++)
			{
				// Only rewards whose expiry is still ahead are counted. Slots are not cleared
				// here, and Empty-typed rewards fall through the switch uncounted.
				if(collectedRewards[i] != null && collectedRewards[i].expiryTimestamp > SVTime.CurrentUnix())
				{
					switch(collectedRewards[i].type)
					{
						case BoostCollectionRewardTypes.Bronze :
							bronzeCount++;
							break;
						case BoostCollectionRewardTypes.Silver :
							silverCount++;
							break;
						case BoostCollectionRewardTypes.Gold :
							goldCount++;
							break;
					}
				}
			}
			if (bronzeCount > 0)
				StatManager.Instance.TrackCount("game_stats", "personal_boost", "inventory", "bronze", bronzeCount);
			if (silverCount > 0)
				StatManager.Instance.TrackCount("game_stats", "personal_boost", "inventory", "silver", silverCount);
			if (goldCount > 0)
				StatManager.Instance.TrackCount("game_stats", "personal_boost", "inventory", "gold", goldCount);
		}
		
	}

    private void OnDestroy()
    {
        // Clears the singleton so the view models stop reading a destroyed manager.
        Instance = null;
        SVEngineNotifications.QuestEvent -= SVEngineNotifications_QuestEvent;
		SVEngineNotifications.QuestCompleteEvent -= SVEngineNotifications_QuestCompleteEvent;
		EosManager.Instance.ExperimentsInitialized -= EOSMananger_ExperimentsIntialized;
		SVEntityChunkManager.LoadAddedEntitiesComplete -= OnEntitiesLoaded;
    }

	public void checkForRewardExpiry()
	{
		for(int i = 0; i < collectedRewards.Length; i++)
		{
			// Strictly earlier than now: a reward expiring at the current second survives this
			// sweep.
			if(collectedRewards[i] != null && collectedRewards[i].expiryTimestamp < SVTime.CurrentUnix())
			{
				collectedRewards[i] = null;
			}
		}
	}

	void SVEngineNotifications_QuestCompleteEvent(string questId)
	{
		if(BOOST_COLLECTION_QUEST_ID == questId)
		{
			// QA team suggested - if player keeps the app open and enters his personal boost stage twice, 
			// then the reward will lost from the Boosting Social Event set of rewards. to prevent this, making sure 
			// before awarding to its own user, old rewards expire ( if any)
			checkForRewardExpiry();

			// Only the first peeked reward decides the tier, matched by its item id.
			ProtoQuestReward reward = QuestRewardManager.PeekQuestRewards(bcQuest)[0];
			// Fills the first free slot only; if all three are still held after the expiry sweep,
			// this completion leaves no reward record.
			for(int i=0; i<collectedRewards.Length; i++)
			{
				if(collectedRewards[i] == null)
				{
					BoostCollectionReward boostReward = new BoostCollectionReward();
					if(reward.item == BOOST_COLLECTION_EASY_INV_ID)
					{
						boostReward.type = BoostCollectionRewardTypes.Bronze;
					}
					if(reward.item == BOOST_COLLECTION_MED_INV_ID)
					{
						boostReward.type = BoostCollectionRewardTypes.Silver;
					}
					if(reward.item == BOOST_COLLECTION_HARD_INV_ID)
					{
						boostReward.type = BoostCollectionRewardTypes.Gold;
					}
					// Each reward lasts 777600 seconds from its own completion, independent of the
					// other slots.
					boostReward.expiryTimestamp = SVTime.CurrentUnix() + expiryTimeForEachReward;
					collectedRewards[i] = boostReward;
					break;
				}
			}
		}
	}

	void SVEngineNotifications_QuestEvent(string questId, SVQuestEventType eventType)
	{
		if(questId == (BOOST_COLLECTION_QUEST_ID)) 
		{
			if(eventType == SVQuestEventType.ADDED)
			{
				// The reference is replaced only when the lookup succeeds, so a failed lookup
				// keeps any earlier bcQuest; the goal stat reads that quest's first task amount.
				ProtoQuest quest = SVQuestManager.Instance.GetQuest(BOOST_COLLECTION_QUEST_ID);
				if(quest != null)
				{
					bcQuest = quest;
				}
                int streak = InventoryHelper.GetFlag(winStreakFlagName);
                string streakWinType = "bronze";
                if (streak > 0)
                {
                    if (streak < silverStreakCount)
                    {
                        streakWinType = "bronze";
                    }
                    else if (streak < goldStreakCount)
                    {
                        streakWinType = "silver";
                    }
                    else
                    {
                        streakWinType = "gold";
                    }
                }
                StatManager.Instance.TrackCount("game_actions", "personal_boost", "goal_start", streakWinType, bcQuest.tasks[0].amount);
			}
			if (eventType == SVQuestEventType.EXPIRED)
			{
				// Resetting the seen flag lets the next quest's UI count as unseen.
				hasSeenQuestUI = false;
				_wasLastBoostCollectionWin = 0;	//in here, just because the quest exists, it doesn't mean player won. So, 0 is used ( and not '-1' ). -1 means, this data hasn't been set yet.
				if(this.bcQuest != null)
				{
					// The expiring quest's goal becomes the value returned by
					// prvQuestQtyBoostCollection; a goal of 60 reports 60 until the next expiry.
					_previousPointsCount = bcQuest.tasks[0].amount;
					if(bcQuest.runtimeState == ProtoQuestState.Complete) 
                    {
						_wasLastBoostCollectionWin = 1;
                        int streak = InventoryHelper.GetFlag(winStreakFlagName);
                        string streakWinType = "bronze";
                        if (streak > 0)
                        {
                            if (streak < silverStreakCount)
                            {
                                streakWinType = "bronze";
                            }
                            else if (streak < goldStreakCount)
                            {
                                streakWinType = "silver";
                            }
                            else
                            {
                                streakWinType = "gold";
                            }
                        }
                        StatManager.Instance.TrackCount("game_actions", "personal_boost", "goal_complete", streakWinType, bcQuest.tasks[0].amount);
                    }
				}
            }
		}
	}

    public void boostUsed(string rarity)
    {
        // The points are looked up from settings twice, once for the stat and once for the event.
        StatManager.Instance.TrackCount("game_actions", "personal_boost", "boost_points_earned", rarity, pointsForRarity(rarity));
        RaiseOnBoostPointsAdded(pointsForRarity(rarity));
        SVGameManager.Instance.RegisterComponentForUserBlob(this);
    }

    public int pointsForRarity(string rarity)
    {
        // The key is the prefix plus the rarity text, so rarity "Gold" reads
        // "BoostCollectionPointsGold"; the setting is cast to int.
        return (int)SVProtoDatabase.GetSetting(BOOST_COLLECTION_SETTING_PREFIX + rarity);
    }

	public static bool isFeatureOn(bool checkFtue=false)
	{
		// All three must hold: experiment variant above 0, the shared social boost feature on, and
		// player level at or above the unlock setting.
		bool fOn = (EosManager.Instance.GetExperimentVariantAsInt(BOOST_COLLECTION_EXPERIMENT) > 0) 
		&& (SocialBoostManager.IsFeatureOn())		//shared feature (Boost Collection shares code with social boost's Loot wall boost)
		&& !(SVLevelManager.Instance.Level < (int)SVProtoDatabase.GetSetting("BoostCollectionLevelUnlock")); //Other FALC checks at the Mega menu and other places against the above variable.

		if(checkFtue)
		{
			// With checkFtue the FTUE completion flag must also be set.
			return fOn && isFtueComplete();
		}
		return fOn;
	}
	static bool isFtueComplete()
	{
		return InventoryHelper.GetFlag("BoostCollection_FTUE_Completed") > 0;
	}

	/// <summary>
	/// This and the next three static functions share the expression callback signature; each
	/// checks its argument count under its own name and returns a boxed value.
	/// </summary>
	public static object wasLastBoostCollectionWin(ProtoExpressionEvalContext evalContext, object[] args) 
	{
		ProtoExpression.CheckArgCount("wasLastBoostCollectionWin", args);
		return _wasLastBoostCollectionWin;
	}

	public static object avgLast21DaysBPcollected(ProtoExpressionEvalContext evalContext, object[] args) 
	{
		ProtoExpression.CheckArgCount("avgLast21DaysBPcollected", args);
		int avgBoostCollectionPoints = 0;
		if(SocialBoostHistoryManager.Instance)
		{
			avgBoostCollectionPoints = SocialBoostHistoryManager.Instance.getAvgBoostCollectionPoints;
		}
		return avgBoostCollectionPoints;
	}

	public static object prvQuestQtyBoostCollection(ProtoExpressionEvalContext evalContext, object[] args) 
	{
		ProtoExpression.CheckArgCount("prvQuestQtyBoostCollection", args);
		return _previousPointsCount;
	}

	public static object isBoostCollectionActive(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("isBoostCollectionActive", args);
		return isFeatureOn();
	}

	void EOSMananger_ExperimentsIntialized() 
	{
		// Latches once: later calls return early, and a call while the variant is 0 or less leaves
		// the flag unset, so a later call can still set it.
		if(isInitialized)
			return;
		if(EosManager.Instance.GetExperimentVariantAsInt(BOOST_COLLECTION_EXPERIMENT) <= 0)
			return;
		
		isInitialized = true;
	}

	public BlobSaveDictionary GetBlobDataToSave()
    {
        BlobSaveDictionary data = new BlobSaveDictionary();
        
		BlobSaveDictionary invData = new BlobSaveDictionary();
		// These short keys must match those read in RestoreFromBlobData; changing one side alone
		// loses the value on load.
		data.Add("wlbcw", _wasLastBoostCollectionWin);
		data.Add("ppc", _previousPointsCount);
		data.Add("nqs", _nextQuestSeen);
		data.Add("tsbt", timestampBoostedTill);

		// Rewards are keyed by one-based slot index, "1" to "3", and empty slots are skipped.
		for (int i = 0; i < collectedRewards.Length; i++)
		{
			if(collectedRewards[i] != null)
				invData.Add((i+1).ToString(), collectedRewards[i].GetBlobDataToSave());
		}
		data.Add("rinv", invData);
		
        return data;
    }
    
    public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
    {
        if (membersAndValues != null)
        {
			// Missing keys fall back to the field defaults: -1 for the last result and 0 for the
			// rest.
			_wasLastBoostCollectionWin = membersAndValues.GetOrDefault("wlbcw", -1);
			_previousPointsCount = membersAndValues.GetOrDefault("ppc", 0);
			timestampBoostedTill = membersAndValues.GetOrDefault("tsbt", (long)0);
            _nextQuestSeen = membersAndValues.GetOrDefault("nqs", 0);
			// The quest manager has restored its quests by now; a started quest is held as when it was added.
			if (SVQuestManager.isQuestStarted(BOOST_COLLECTION_QUEST_ID))
			{
				bcQuest = SVQuestManager.Instance.GetQuest(BOOST_COLLECTION_QUEST_ID);
			}

			// Without "rinv" the reward slots keep their current contents and no expiry sweep
			// runs.
			Dictionary<string, object> invData = membersAndValues.GetDictionary("rinv");
			if(invData != null)
			{
				int i = 0;
				// Entries fill slots 0, 1, 2 in the dictionary's enumeration order, not by their
				// saved keys, so gaps left by empty slots close up.
				foreach(var address in invData)
				{
					Dictionary<string, object> addObject = address.Value as Dictionary<string, object>;
					BoostCollectionReward reward = new BoostCollectionReward();
					reward.RestoreFromBlobData(addObject);
					collectedRewards[i++] = reward;
				}
				// Rewards that lapsed while the game was closed are dropped right after the
				// restore.
				checkForRewardExpiry();
			}
        }
    }
}
