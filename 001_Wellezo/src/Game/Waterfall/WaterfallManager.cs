/*
 * Runs the waterfall feature as a scene singleton. Awake loads the first waterfall entry of the
 * game data, wires a three-state machine (not started, building, upkeep) and registers for the
 * save, game-load and level-up events. A restore copies the saved counters at once but keeps the
 * raw dictionary until the game has loaded; then the machine is put back into its saved state (or
 * started) and the level check may move it into building. Tokens, the boost, the daily objective
 * and the minigame cool down are all kept here and written back by GetBlobDataToSave, while the
 * LTA and upkeep progress objects save their own nested dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Legacy.Wellezo.Dravalin.ZLocalization;
using Solid.State;
using UnityEngine;

namespace Game.Waterfall
{
	/// <summary>
	/// The waterfall: its machine (not started, building, upkeep) over the game data's waterfall,
	/// the LTA's tokens and milestones, the boost that a full target activates, the daily objective
	/// and the minigame's cool down, all kept in the player's save.
	/// </summary>
	public class WaterfallManager : MonoBehaviour, IUserBlobCallbacks2
	{
		public const string Experiment = "tt_waterfall";

		public const string MainDialog = "UI-Prefabs/Waterfall_Main";

		public const string BoostActivatedDialog = "UI-Prefabs/Waterfall_BoostActivated";

		/// <summary>
		/// The restored save, held from RestoreFromBlobData until OnGameDidLoad reads its "State"
		/// entry and sets it back to null.
		/// </summary>
		private Dictionary<string, object> _saved;

		public static WaterfallManager Instance { get; private set; }

		public SolidMachine<WaterfallTrigger> Machine { get; private set; }

		/// <summary>The game data's waterfall.</summary>
		public ProtoWaterfall WaterfallData { get; private set; }

		/// <summary>The LTA that runs now: the first whose time holds the server's and whose requirements hold.</summary>
		public ProtoWaterfallLTA CurrentLTAData
		{
			get
			{
				// An LTA's window includes its start and excludes its end: with a start of 100 and
				// an end of 200, a server time of 200 no longer matches. When several match, the
				// first in the dictionary's enumeration order wins.
				long now = NetStatus.GetServerAuthoritativeTime("Waterfall");
				return WaterfallData == null || WaterfallData.ltaData == null ? null : WaterfallData.ltaData.Values.FirstOrDefault(l => l.StartTimestampEvaluated <= now && now < l.EndTimestampEvaluated && l.requirementsExpression.EvaluateOrDefault(true));
			}
		}

		public WaterfallLTA CurrentLTAProgress { get; set; }

		public WaterfallLTAUpkeep CurrentUpkeepProgress { get; set; }

		/// <summary>
		/// One count shared by both stages; AddLTAToken keeps it at 0 or above.
		/// </summary>
		public int LTATokenCount { get; private set; }

		public string LTAName
		{
			get { return CurrentLTAProgress != null ? CurrentLTAProgress.CurrentLTAName : string.Empty; }
		}

		/// <summary>When the bubble-shooter minigame can be played again.</summary>
		public long MiniGameCooldownEndTimestamp { get; set; }

		public string DailyObjectiveName { get; private set; }

		public int DailyObjectiveTarget { get; private set; }

		public int DailyObjectiveCount { get; set; }

		public long DailyObjectiveEndTimestamp { get; private set; }

		public bool IsMinigameRewardModeActive { get; private set; }

		public static bool IsExperimentOn
		{
			get { return EosManager.Instance.GetExperimentVariantAsInt(Experiment) > 0; }
		}

		/// <summary>On in its experiment, with the waterfall's data at hand.</summary>
		public static bool IsFeatureOn()
		{
			return IsExperimentOn && Instance != null && Instance.WaterfallData != null;
		}

		public bool IsAvailable
		{
			// Saved progress keeps the feature available even when no LTA's window holds the
			// server time.
			get { return CurrentLTAData != null || CurrentLTAProgress != null; }
		}

		/// <summary>On, unlocked, and in its building or upkeep stage.</summary>
		public bool IsActive
		{
			// IsFeatureOn is checked first, so Instance and its data exist before the level and
			// the machine's state are read.
			get { return IsFeatureOn() && SVLevelManager.Instance.Level >= GetFeatureUnlockLevel() && (Machine.CurrentState is WaterfallLTAConstructionState || Machine.CurrentState is WaterfallLTAUpkeepState); }
		}

		/// <summary>Lava rocks are shown as rewards once the waterfall is on and unlocked for the player.</summary>
		public bool CanShowLavaRock
		{
			get { return IsFeatureOn() && SVLevelManager.Instance.Level >= GetFeatureUnlockLevel(); }
		}

		public bool IsBoostActive
		{
			// The boost counts as running only while BoostManager holds an active boost with the
			// LTA's boost id.
			get { return CurrentLTAProgress != null && BoostManager.GetActiveBoostById(CurrentLTAProgress.BoostId) != null; }
		}

		public bool IsUpkeepMode
		{
			get { return Machine.CurrentState is WaterfallLTAUpkeepState; }
		}

		public long LTAStartTime
		{
			get { return CurrentLTAProgress != null ? CurrentLTAProgress.StartTimestamp : 0; }
		}

		public long LTAEndTime
		{
			get { return CurrentLTAProgress != null ? CurrentLTAProgress.EndTimestamp : 0; }
		}

		public int NumMilestones
		{
			get { return CurrentLTAProgress != null ? CurrentLTAProgress.NumMilestones : 0; }
		}

		public int LTATokenTarget
		{
			get { return CurrentLTAProgress != null ? CurrentLTAProgress.LTATokenTarget : 0; }
		}

		public int LTATokenTargetForNextMilestone
		{
			get { return CurrentLTAProgress != null ? CurrentLTAProgress.LTATokenTargetForNextMilestone : 0; }
		}

		public int LTATokenTargetForUpkeep
		{
			get { return CurrentUpkeepProgress != null ? CurrentUpkeepProgress.LTATokenTarget : 0; }
		}

		public int GetLTATokenTargetUptoMilestone(int milestone)
		{
			return CurrentLTAProgress != null ? CurrentLTAProgress.GetLTATokenTargetUptoMilestone(milestone) : 0;
		}

		/// <summary>The stage's token target is reached (in building, with no milestone left to claim).</summary>
		public bool IsLTATokenTargetReached
		{
			// Upkeep mode reads the upkeep progress; any other state reads the LTA progress and
			// gives false when there is none.
			get { return IsUpkeepMode ? CurrentUpkeepProgress.IsLTATargetReached : CurrentLTAProgress != null && CurrentLTAProgress.IsLTATargetReached; }
		}

		public bool IsBoostReadyToActivate
		{
			get { return IsActive && !IsBoostActive && IsLTATokenTargetReached; }
		}

		public long BoostEndTime
		{
			get
			{
				Boost boost = CurrentLTAProgress == null ? null : BoostManager.GetActiveBoostById(CurrentLTAProgress.BoostId);
				return boost != null ? boost.endTime : 0;
			}
		}

		public int LavaRockCount
		{
			get { return InventoryHelper.Currency.GetCount("lava_rock"); }
		}

		public bool IsMinigameCooldown
		{
			// The default end of 0 lies in the past, so a player with no saved end has no cool
			// down.
			get { return MiniGameCooldownEndTimestamp > NetStatus.ServerTime; }
		}

		public bool IsDailyObjectiveCompleted
		{
			// A target of 0, the default when nothing was drawn or restored, never counts as
			// completed.
			get { return DailyObjectiveTarget > 0 && DailyObjectiveCount >= DailyObjectiveTarget; }
		}

		public void Awake()
		{
			// Instance is set before anything else so that the states and view models can reach
			// the manager through it.
			Instance = this;
			WaterfallData = SVProtoDatabase.GetDataByType<ProtoWaterfall>(false).Values.FirstOrDefault();
			// Building takes LTAConstruction only from not started; from building the stage moves
			// to upkeep or resets; upkeep can only reset.
			Machine = new SolidMachine<WaterfallTrigger>(this);
			Machine.State<WaterfallNotStartedState>().IsInitialState().On(WaterfallTrigger.LTAConstruction).GoesTo<WaterfallLTAConstructionState>();
			Machine.State<WaterfallLTAConstructionState>().On(WaterfallTrigger.LTAUpkeep).GoesTo<WaterfallLTAUpkeepState>().On(WaterfallTrigger.Reset).GoesTo<WaterfallNotStartedState>();
			Machine.State<WaterfallLTAUpkeepState>().On(WaterfallTrigger.Reset).GoesTo<WaterfallNotStartedState>();
			SVGameManager.Instance.RegisterComponentForUserBlob(this, "Waterfall");
			SVEngineNotifications.GameDidLoad += OnGameDidLoad;
			SVLevelManager.LevelUp += OnLevelUp;
		}

		private void OnDestroy()
		{
			SVEngineNotifications.GameDidLoad -= OnGameDidLoad;
			SVLevelManager.LevelUp -= OnLevelUp;
			// Clears Instance only if it still points here, so a newer manager is not unset.
			if (Instance == this)
			{
				Instance = null;
			}
		}

		/// <summary>Resumes the saved stage, or starts the building stage once the waterfall can run.</summary>
		private void OnGameDidLoad()
		{
			object state;
			// The saved value is the state's type name as GetBlobDataToSave wrote it; without one
			// the machine starts in its initial state, the not-started one.
			if (_saved != null && _saved.TryGetValue("State", out state))
			{
				Machine.SetStateFromStorage(state.ToString());
			}
			else
			{
				Machine.Start();
			}
			_saved = null;
			// Runs the level check once after loading, so a player who is already high enough
			// enters building without a level up.
			OnLevelUp(SVLevelManager.Instance, null);
		}

		private void OnLevelUp(SVLevelManager levelManager, ProtoLevel protoLevel)
		{
			// Building starts only when the experiment is on, an LTA is running now and the
			// player's level has reached the unlock level.
			if (IsFeatureOn() && CurrentLTAData != null && levelManager.Level >= GetFeatureUnlockLevel())
			{
				Machine.Trigger(WaterfallTrigger.LTAConstruction);
			}
		}

		public int GetFeatureUnlockLevel()
		{
			// Without an "UnlockLevel" setting the feature unlocks at level 1.
			return GetSettingsValueOrDefault<int>("UnlockLevel", 1);
		}

		/// <summary>The waterfall setting's value (its expression evaluated), or the default.</summary>
		public T GetSettingsValueOrDefault<T>(string settingId, T defaultValue)
		{
			ProtoWaterfallSetting setting;
			// A missing data entry, setting or value gives the default instead of an exception.
			if (WaterfallData == null || WaterfallData.settings == null || !WaterfallData.settings.TryGetValue(settingId, out setting) || setting.stringValue == null)
			{
				return defaultValue;
			}
			// The evaluated value is converted with the invariant culture, so an evaluated "12"
			// becomes 12 for an int.
			return (T)Convert.ChangeType(setting.stringValue.Evaluate(), typeof(T), CultureInfo.InvariantCulture);
		}

		/// <summary>The value rounded to the nearest multiple.</summary>
		public static int mRound(float value, int multiple)
		{
			// Example: 17 to a multiple of 5 gives 3.4, rounded to 3, so 15. Mathf.RoundToInt
			// sends halves to the even number, so 12.5 gives 2.5, then 2, then 10.
			return Mathf.RoundToInt(value / multiple) * multiple;
		}

		/// <summary>
		/// Adds tokens to the stage under way; a milestone the tokens reach is ready to be claimed.
		/// </summary>
		public void AddLTAToken(int delta)
		{
			int before = LTATokenCount;
			// The delta passed on is the change that really happened after the floor: with 3
			// tokens and a delta of -5 the count becomes 0 and -3 is passed.
			LTATokenCount = Math.Max(0, LTATokenCount + delta);
			if (Machine.CurrentState is WaterfallLTAUpkeepState)
			{
				// In upkeep the tokens go only to the upkeep progress; no milestone state changes
				// there.
				CurrentUpkeepProgress.OnAddLTAToken(LTATokenCount, LTATokenCount - before);
			}
			else if (CurrentLTAProgress != null && CurrentLTAProgress.OnAddLTAToken(LTATokenCount, LTATokenCount - before))
			{
				// A true result from the building progress marks its milestone ready to claim.
				CurrentLTAProgress.UpdateMilestoneClaimState(LTAMilestoneClaimStates.ReadyToClaim);
			}
		}

		/// <summary>Activates the LTA's boost for the LTA's boost duration.</summary>
		public void ActivateBoost()
		{
			// Needs CurrentLTAProgress. The boost starts at the server's authoritative time and
			// lasts the LTA's BoostDuration; the save is requested afterwards.
			BoostManager.ActivateBoost(CurrentLTAProgress.BoostId, NetStatus.GetServerAuthoritativeTime("Waterfall"), CurrentLTAProgress.BoostDuration);
			SVGameManager.RequestSaveUserBlob();
		}

		/// <summary>Opens the dialog for the stage: the boost's while it runs, else the main screen.</summary>
		public void ShowAppropriateDialog()
		{
			if (!IsActive)
			{
				return;
			}
			// Nothing opens while the feature is inactive.
			SVUIManager.Instance.OpenDialogByName(IsBoostActive ? BoostActivatedDialog : MainDialog);
		}

		public void ShowBoostActivatedDialog()
		{
			SVUIManager.Instance.OpenDialogByName(BoostActivatedDialog);
		}

		/// <summary>
		/// Draws a new daily objective from the daily quests by their weights, to be done by the end
		/// of the server's day; with activateRewardMode the minigame's reward mode starts.
		/// </summary>
		public void RenewDailyObjective(bool activateRewardMode = false)
		{
			ProtoWaterfallDailyQuest[] quests = WaterfallData == null ? null : WaterfallData.dailyQuestData;
			if (quests == null || quests.Length == 0)
			{
				return;
			}
			// Random.Range with ints excludes its upper bound, so with weights 2, 3 and 5 the roll
			// is 0 to 9.
			int roll = UnityEngine.Random.Range(0, quests.Sum(q => q.chooseWeight));
			// Each quest's weight is subtracted in order until the roll goes below zero. A roll of
			// 4 gives 2, then -1, so the second quest is picked. When every weight is 0 the roll
			// stays 0 and the first quest is used.
			ProtoWaterfallDailyQuest quest = quests.FirstOrDefault(q => (roll -= q.chooseWeight) < 0) ?? quests[0];
			long now = NetStatus.GetServerAuthoritativeTime("Waterfall");
			DailyObjectiveName = quest.questId;
			// The target defaults to 1 when the quest's amount expression cannot be evaluated.
			DailyObjectiveTarget = quest.amountExpression.EvaluateOrDefault(1);
			DailyObjectiveCount = 0;
			// Rounds down to the start of the server's day and adds a day. With a day of 86400
			// seconds, now = 100000 gives 86400 + 86400 = 172800.
			DailyObjectiveEndTimestamp = now - now % SVTime.kSecondsInDay + SVTime.kSecondsInDay;
			IsMinigameRewardModeActive = activateRewardMode;
			SVGameManager.RequestSaveUserBlob();
		}

		public void ScheduleLocalNotif(string id, string messageKey, long timestamp, Dictionary<string, object> vars)
		{
			// The text comes from the Notifications catalog with vars filled in, and the
			// notification is tagged "waterfall".
			LocalNotificationManager.Instance.SetLocalNotification(new LocalNotif(id, 1, ZLoc.T("Notifications", messageKey, vars), timestamp, null, null, LocalNotif.RichNotifType.NOT_RICH, LocalNotif.RichNotifType.NOT_RICH, null, "waterfall"));
		}

		public void UnscheduleLocalNotif(string id)
		{
			LocalNotificationManager.Instance.RemoveLocalNotification(id);
		}

		public BlobSaveDictionary GetBlobDataToSave()
		{
			var data = new BlobSaveDictionary();
			if (Machine.CurrentState != null)
			{
				// Only the short type name is saved; OnGameDidLoad hands it back to
				// SetStateFromStorage.
				data.Add("State", Machine.CurrentState.GetType().Name);
			}
			data.Add("Tokens", LTATokenCount);
			data.Add("MiniGameCooldownEnd", MiniGameCooldownEndTimestamp);
			data.Add("DailyObjective", DailyObjectiveName ?? string.Empty);
			data.Add("DailyObjectiveTarget", DailyObjectiveTarget);
			data.Add("DailyObjectiveCount", DailyObjectiveCount);
			data.Add("DailyObjectiveEnd", DailyObjectiveEndTimestamp);
			data.Add("RewardMode", IsMinigameRewardModeActive);
			if (CurrentLTAProgress != null)
			{
				// Each progress object writes its own nested dictionary, restored under the same
				// key.
				data.Add("LTA", CurrentLTAProgress.GetBlobDataToSave());
			}
			if (CurrentUpkeepProgress != null)
			{
				data.Add("Upkeep", CurrentUpkeepProgress.GetBlobDataToSave());
			}
			return data;
		}

		public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
		{
			// Kept for OnGameDidLoad, which needs the machine's states in place before the saved
			// state can be set.
			_saved = membersAndValues;
			// Keys that are missing fall back to the same defaults a new player starts with.
			LTATokenCount = membersAndValues.GetOrDefault("Tokens", 0);
			MiniGameCooldownEndTimestamp = membersAndValues.GetOrDefault("MiniGameCooldownEnd", 0L);
			DailyObjectiveName = membersAndValues.GetOrDefault("DailyObjective", string.Empty);
			DailyObjectiveTarget = membersAndValues.GetOrDefault("DailyObjectiveTarget", 0);
			DailyObjectiveCount = membersAndValues.GetOrDefault("DailyObjectiveCount", 0);
			DailyObjectiveEndTimestamp = membersAndValues.GetOrDefault("DailyObjectiveEnd", 0L);
			IsMinigameRewardModeActive = membersAndValues.GetOrDefault("RewardMode", false);
			object saved;
			if (membersAndValues.TryGetValue("LTA", out saved))
			{
				// New progress objects are made only for keys that are present; without a key, the
				// current object is left as it is.
				CurrentLTAProgress = new WaterfallLTA(this);
				CurrentLTAProgress.RestoreFromBlobData(saved as Dictionary<string, object>);
			}
			if (membersAndValues.TryGetValue("Upkeep", out saved))
			{
				CurrentUpkeepProgress = new WaterfallLTAUpkeep(this);
				CurrentUpkeepProgress.RestoreFromBlobData(saved as Dictionary<string, object>);
			}
		}
	}
}
