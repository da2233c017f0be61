/*
 * Drives the waterfall main screen by exposing state from WaterfallManager and its current LTA and
 * upkeep progress as bindable properties, and by starting the screen's timed actions. Initialize
 * must run before any property is read, because it sets the shared _WaterfallManager reference; it
 * also caches the token count, renews an expired daily objective, places the slider milestone
 * marks and then either auto-activates a ready boost or logs a view stat. A token reward flows
 * through dooberLTAToProgressBar, dooberLTAAfterDelay and grantLTAAfterDelay. While it runs, the
 * displayed count in _CachedLTATokenCount rises ahead of the manager's count, and
 * _LTATokenPendingGrant holds the amount that has yet to be committed. That amount is committed to
 * the manager once, either at the end of metering or in CloseDialog.
 */
using UnityEngine;

using System.Collections;

using Legacy.Wellezo.Dravalin.ZLocalization;

using System;


namespace Game.Waterfall {

public class WaterfallMainScreenViewModel : ViewModelBase
{
	public WaterfallV2MinigameGridControllerViewModel minigameGridController;

	public UISliderMilestones _LTASlider;

	public GameObject _TootltipPanel;
	public GameObject _Milestone1Tooltip;
	public GameObject _Milestone2Tooltip;
	public GameObject _Milestone3Tooltip;
	private Transform _ParentOfCurrentTooltipObject;

	public Color WaterfallSliderConstructionStageColor = Color.white;
	public Color WaterfallSliderUpkeepStageColor = Color.white;
	public UISprite WaterfallSliderFGSprite;
	public Color DailyObjectiveSliderNormalModeColor = Color.white;
	public Color DailyObjectiveSliderRewardModeColor = Color.white;
	public UISprite DailyObjectiveSliderFGSprite;
	public GameObject ltaDooberOrigin;
	protected WaterfallManager _WaterfallManager;
	private float _PrevProgress;
	/// <summary>
	/// The token count the screen shows. It is copied from the manager in Initialize and then
	/// raised one token at a time while a grant is metered, so it can run ahead of the manager's
	/// own count.
	/// </summary>
	private int _CachedLTATokenCount;
	/// <summary>
	/// The token amount sprayed but not yet added to the manager. It is zero when nothing is
	/// pending, and CloseDialog commits any amount left here.
	/// </summary>
	private int _LTATokenPendingGrant;
	public GameObject[] milestoneDooberOrigins;
	public WaterfallV2MinigameCardGridViewModel MinigameCardGrid;

	protected const string DOOBER_TARGET_LTA_ID = "LTADooberTargetMainScreen";
	protected const string DOOBER_TARGET_BOOST_ID = "BoostDooberTargetMainScreen";
	protected const string BOOST_ICON_ID = "Timeboost_icon";
	protected const string DAILY_OBJECTIVE_ID_LAVA_ROCKS = "lava_rock";
	protected const string DAILY_OBJECTIVE_ID_LTA_TOKENS = "Dummy_Waterfall_LTA_Token";
	protected const string DAILY_OBJECTIVE_ID_FRUITS = "Dummy_WaterfallV1_Fruits";
	private float _MilestoneDialogWaitTime = 3.0f;

	public bool isMoreThanOneMinigameEnabled
	{
		get {
			// This is true for zero active minigames as well as for two or more.
			return (MinigameCardGrid.activeMinigameCount != 1);
		}
	}

	private void Start()
	{
		// Start hides the HUD, and OnDialogClosing shows it again unless FTUE is active.
		GameProtoActions.ToggleHUD (false);
		Initialize ();
	}

	private void OnDialogClosing()
	{
		if (FTUEManager.IsFTUEActive() == false)
		{
			GameProtoActions.ToggleHUD (true);
		}
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		// Repeated calls return early, so the children and the coroutines below are set up once.
		if(IsInitialized)
			return;
		base.Initialize(parent, models);

		MinigameCardGrid.Initialize(this);

		minigameGridController.Initialize (this);
		_WaterfallManager = WaterfallManager.Instance;

		// The manager's count is taken here, before any metered grant, so the displayed count
		// starts equal to the manager's count.
		_CachedLTATokenCount = _WaterfallManager.LTATokenCount;
		
		// An expired objective is renewed before the slider and the bindings read the objective
		// properties.
		if (_WaterfallManager.DailyObjectiveEndTimestamp < NetStatus.ServerTime) {
			_WaterfallManager.RenewDailyObjective ();
		}
		UpdateSliderMilestones();

		// A ready boost is activated after 0.8 s, and in that case no view stat is logged.
		// Otherwise the stat's progress label puts cooldown ahead of reward mode, and lta_mode is
		// used only when neither applies.
		if (_WaterfallManager.IsBoostReadyToActivate) {
			StartCoroutine (AutoActivateBoost (.8f));
		} else {
			string featureNameType = _WaterfallManager.IsUpkeepMode ? "upkeep_ui": "building_ui";
			string ltaProgressType = "";
			if(_WaterfallManager.IsMinigameCooldown)
				ltaProgressType = "cooldown";
			else if(_WaterfallManager.IsMinigameRewardModeActive)
				ltaProgressType = "reward_mode";
			else
				ltaProgressType = "lta_mode";

			String boostMatchString = _WaterfallManager.IsBoostActive ? "boost_active" : "boost_inactive";

			StatManager.Instance.TrackCount (featureNameType, "view", "waterfall", ltaProgressType, boostMatchString, LavaRockCount);
		}

		if (WaterfallSliderFGSprite != null) {
			if (IsUpkeepMode) {
				WaterfallSliderFGSprite.color = WaterfallSliderUpkeepStageColor;
			} else {
				WaterfallSliderFGSprite.color = WaterfallSliderConstructionStageColor;
			}
		}

		if (DailyObjectiveSliderFGSprite != null) {
			if (IsMinigameRewardModeActive) {
				DailyObjectiveSliderFGSprite.color = DailyObjectiveSliderRewardModeColor;
			} else {
				DailyObjectiveSliderFGSprite.color = DailyObjectiveSliderNormalModeColor;
			}
		}

		// All bindings are refreshed once, after the slider colours reflect the current mode.
		NotifyAllPropertiesChanged ();

		// If a milestone is waiting to be claimed, its dialog is opened after
		// _MilestoneDialogWaitTime, which is 3 s.
		if (_WaterfallManager.CurrentLTAProgress.IsPendingUnclaimedMilestone) {
			StartCoroutine(ShowMilestoneClaimDialogAfterDelay (_MilestoneDialogWaitTime));
		}

	}
	#region DialogManagement
	private IEnumerator ShowMilestoneClaimDialogAfterDelay(float delay)
	{
		yield return new WaitForSeconds (delay);

		// This check stops a second claim dialog from opening when one is already open or queued.
		if (SVUIManager.Instance.IsDialogTypeOpenOrQueued<WaterfallMilestoneClaimViewModel> ()) {
			//Dialog already requested by a different mechanism
			yield break;
		}

		// Every open dialog is closed before the claim dialog opens.
		SVUIManager.Instance.CloseAllDialogs ();

		WaterfallMilestoneClaimViewModel milestoneClaimPopup = SVUIManager.Instance.OpenCustomDialog<WaterfallMilestoneClaimViewModel>();
	}
	#endregion

	#region LTA

	public string LTAName
	{
		get { return _WaterfallManager.LTAName; }
	}

	public string LTAId
	{
		get {
			// Each LTA asset getter from here to Milestone3PremiumIcon returns an empty string
			// when the manager reports the LTA as unavailable, so bindings never touch
			// CurrentLTAData in that case.
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.name : string.Empty;
		}
	}

	public string LTAAtlas
	{
		get {
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.atlas : string.Empty;
		}
	}

	public string LTAProgressImage
	{
		get {
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.progressImage : string.Empty;
		}
	}

	public string Milestone1BasicIcon
	{
		get {
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.milestone1BasicIcon : string.Empty;
		}
	}

	public string Milestone1PremiumIcon
	{
		get {
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.milestone1PremiumIcon : string.Empty;
		}
	}

	public string Milestone2BasicIcon
	{
		get {
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.milestone2BasicIcon : string.Empty;
		}
	}

	public string Milestone2PremiumIcon
	{
		get {
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.milestone2PremiumIcon : string.Empty;
		}
	}

	public string Milestone3BasicIcon
	{
		get {
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.milestone3BasicIcon : string.Empty;
		}
	}

	public string Milestone3PremiumIcon
	{
		get {
			return _WaterfallManager.IsAvailable ? _WaterfallManager.CurrentLTAData.milestone3PremiumIcon : string.Empty;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public long getDailyObjectiveTimeLeft
	{
		get {
			// This reads WaterfallManager.Instance instead of the cached field. It clamps at zero,
			// so an end time of 1000 read at server time 1200 gives 0 instead of -200.
			return Math.Max(0, WaterfallManager.Instance.DailyObjectiveEndTimestamp - NetStatus.ServerTime);
		}
	}

	public long LTAStartTime
	{
		get {
			return _WaterfallManager.LTAStartTime;
		}
	}

	public long LTAEndTime
	{
		get {
			return _WaterfallManager.LTAEndTime;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public long LTATimeRemaining
	{
		get {
			// This value changes with server time alone, without any property notification, which
			// is why it carries an Observe attribute.
			return Math.Max(0, LTAEndTime - NetStatus.ServerTime);
		}
	}
		
	[Observe(ObserveFrequency.Second)]
	public bool IsMinigameRewardModeActive
	{
		get {
			return _WaterfallManager.IsMinigameRewardModeActive;
		}
	}

	public int DailyObjectiveCount
	{
		get {
			return _WaterfallManager.DailyObjectiveCount;
		}
	}

	public bool IsDailyObjectiveCompleted
	{
		get {
			return _WaterfallManager.IsDailyObjectiveCompleted;
		}
	}

	public int DailyObjectiveTarget
	{
		get {
			return _WaterfallManager.DailyObjectiveTarget;
		}
	}

	public string DailyObjectiveTaskName
	{	
		get {
			return _WaterfallManager.DailyObjectiveName;
		}
	}

	public string DailyObjectiveTaskText
	{	
		get {
			// The localized text uses one fixed key, whatever DailyObjectiveName holds.
			return ZLoc.T("Dialogs", "Waterfall_Daily_Objectives_Lava_Rock");
		}
	}

	public float DailyObjectiveProgress
	{
		get {
			float _DailyObjectiveCount = DailyObjectiveCount;
			float _DailyObjectiveTarget = DailyObjectiveTarget;
			// Both operands are floats, so 3 of 10 gives 0.3 and not integer 0. The clamp caps
			// overshoot, so 12 of 10 shows 1.
			return Mathf.Clamp(_DailyObjectiveCount / _DailyObjectiveTarget, 0f, 1f);
		}
	}

	public virtual float DailyObjectivePrevProgress
	{
		get {
			return 0;
		}
	}

	public string DailyObjectiveProgressText
	{
		get {
			int dailyObjectiveCount = DailyObjectiveCount;
			int dailyObjectiveTarget = DailyObjectiveTarget;
			string progressText = string.Format("{0}/{1}", dailyObjectiveCount, dailyObjectiveTarget);
			return progressText;
		}
	}

	public long LTANumberOfMilestones
	{
		get {
			return _WaterfallManager.NumMilestones;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool LTAMilestone1TimerActive
	{
		get {
			// A milestone timer counts as active only while the milestone is InProgress and time
			// remains. The checks for milestones 2 and 3 below follow the same rule.
			return ( LTAMilestone1State == LTAMilestoneStates.InProgress && _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(1) > 0);
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool LTAMilestone2TimerActive
	{
		get {
			return ( LTAMilestone2State == LTAMilestoneStates.InProgress && _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(2) > 0);
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool LTAMilestone3TimerActive
	{
		get {
			return ( LTAMilestone3State == LTAMilestoneStates.InProgress && _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(3) > 0);
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool ShouldShowPremiumMilestone1Expired
	{
		get {
			// This is true once the milestone's time has run out, unless that milestone reached
			// the Premium state.
			return (LTAMilestone1State != LTAMilestoneStates.Premium && _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(1) <= 0);
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool ShouldShowPremiumMilestone2Expired
	{
		get {
			return (LTAMilestone2State != LTAMilestoneStates.Premium && _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(2) <= 0);
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool ShouldShowPremiumMilestone3Expired
	{
		get {
			return (LTAMilestone3State != LTAMilestoneStates.Premium && _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(3) <= 0);
		}
	}

	[Observe(ObserveFrequency.Second)]
	public long LTAMilestone1TimeRemaining
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(1);
		}
	}

	[Observe(ObserveFrequency.Second)]
	public long LTAMilestone2TimeRemaining
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(2);
		}
	}

	public long LTAMilestone3TimeRemaining
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.GetMilestoneTimeRemaining(3);
		}
	}

	public int LTAMilestone1DurationDays
	{
		get {
			// Converts the value from GetMilestoneDurationSec to whole days.
			return _WaterfallManager.CurrentLTAProgress.GetMilestoneDurationSec(1) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int LTAMilestone2DurationDays
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.GetMilestoneDurationSec(2) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int LTAMilestone3DurationDays
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.GetMilestoneDurationSec(3) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int LTAMilestone1BasicBoostDurationDays
	{
		get {
			// With the feature inactive this returns 0 without touching CurrentLTAProgress. The
			// other day-count getters that check IsActive do the same.
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.GetBasicBoostDurationForMilestone (1) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int LTAMilestone1PremiumBoostDurationDays
	{
		get {
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.GetPremiumBoostDurationForMilestone (1) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int LTAMilestone2BasicBoostDurationDays
	{
		get {
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.GetBasicBoostDurationForMilestone (2) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int LTAMilestone2PremiumBoostDurationDays
	{
		get {
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.GetPremiumBoostDurationForMilestone (2) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int LTAMilestone3BasicBoostDurationDays
	{
		get {
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.GetBasicBoostDurationForMilestone (3) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int LTAMilestone3PremiumBoostDurationDays
	{
		get {
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.GetPremiumBoostDurationForMilestone (3) / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public LTAMilestoneStates LTAMilestone1State
	{
		get {
			// MilestoneProgress is indexed from zero, so milestone 1 is element 0, while the
			// GetMilestone* calls take the numbers 1 to 3.
			return _WaterfallManager.CurrentLTAProgress.MilestoneProgress[0].State;
		}
	}

	public LTAMilestoneStates LTAMilestone2State
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.MilestoneProgress[1].State;
		}
	}

	public LTAMilestoneStates LTAMilestone3State
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.MilestoneProgress[2].State;
		}
	}

	public long LTAMilestone1Target
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.GetLTATokenTargetUptoMilestone (1);
		}
	}

	public long LTAMilestone2Target
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.GetLTATokenTargetUptoMilestone (2);
		}
	}

	public long LTAMilestone3Target
	{
		get {
			return _WaterfallManager.CurrentLTAProgress.GetLTATokenTargetUptoMilestone (3);
		}
	}

	public int LTATokenCount
	{
		get {
			// This is the cached display count, not the manager's live count, so it can lead the
			// manager while a grant is metered.
			return _CachedLTATokenCount;
		}
	}

	public long LTATokenTargetForNextMilestone
	{
		get { return _WaterfallManager.LTATokenTargetForNextMilestone; }
	}

	public bool IsLTATokenTargetReached
	{
		get { return _WaterfallManager.IsLTATokenTargetReached; }
	}

	public bool ShouldShowBoostPane
	{
		get {
			// In construction mode the boost pane appears only once the token target is reached.
			// In upkeep mode it is always shown.
			if(_WaterfallManager.IsUpkeepMode == false)
			{
				return _WaterfallManager.IsLTATokenTargetReached;
			}

			return true;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool IsBoostReadyToActivate
	{
		get {
			return _WaterfallManager.IsBoostReadyToActivate;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool IsBoostActive
	{
		get {
			return _WaterfallManager.IsBoostActive;
		}
	}

	public int BoostDurationBaseDays
	{
		get {
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.BoostDurationBase / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int BoostDurationPremiumDays
	{
		get {
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.BoostDurationPremium / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	public int BoostDurationDays
	{
		get {
			if (!_WaterfallManager.IsActive)
				return 0;
			return _WaterfallManager.CurrentLTAProgress.BoostDuration / Game.Waterfall.WaterfallLTAProgress.SECONDS_PER_DAY;
		}
	}

	[Observe(ObserveFrequency.Frame)]
	public int BoostTimeRemaining
	{
		get {
			// The remaining seconds are clamped at zero and narrowed to int for the binding.
			return (int)Math.Max(0, _WaterfallManager.BoostEndTime - NetStatus.ServerTime);
		}
	}

	public float Progress
	{
		get {
			// The token count is divided by the construction target or the upkeep target,
			// depending on mode. For example, 30 tokens against a target of 120 gives 0.25. A
			// target of 0 is raised to 1 so the division never divides by zero.
			float tokenCount = LTATokenCount;
			if(_WaterfallManager.IsUpkeepMode == false)
			{
				float target = Mathf.Max(_WaterfallManager.LTATokenTarget, 1f);
				return Mathf.Clamp(tokenCount / target, 0f, 1f);
			}
			else
			{
				float target = Mathf.Max(_WaterfallManager.LTATokenTargetForUpkeep, 1f);
				return Mathf.Clamp(tokenCount / target, 0f, 1f);
			}
		}
	}

	public virtual float PrevProgress
	{
		get {
			// grantLTAAfterDelay sets this just before each token increment, so a binding can
			// animate from the old fill to the new one.
			return _PrevProgress;
		}
	}
	#endregion

	public string ConstructionMilestoneProgressText
	{
		get {
			int tokenCount = LTATokenCount;
			if(_WaterfallManager.IsUpkeepMode == false)
			{
				int target = _WaterfallManager.LTATokenTargetForNextMilestone;

				// A non-positive target for the next milestone falls back to the overall LTA
				// target. For example, 40 tokens with a next-milestone target of 0 and a total of
				// 200 show 40/200.
				if(target <= 0)
				{
					target = _WaterfallManager.LTATokenTarget;
				}

				string progressText = string.Format("{0}/{1}", tokenCount, target);
				return progressText;
			}
			else
			{
				// In upkeep mode the text always uses the upkeep target, with no fallback.
				int target = _WaterfallManager.LTATokenTargetForUpkeep;

				string progressText = string.Format("{0}/{1}", tokenCount, target);
				return progressText;
			}
		}
	}

	public int LTABoostQuantity
	{
		get {
			return 50;
		}
	}

	public int LavaRockCount
	{
		get { 
			return _WaterfallManager.LavaRockCount;
		}
	}

	public bool IsUpkeepMode {
		get {
			return _WaterfallManager.IsUpkeepMode;
		}
	}

	public int UpkeepTokenCount
	{
		get {
			return _WaterfallManager.CurrentUpkeepProgress.LTATokenCount;
		}
	}

	public int UpkeepTokenTarget
	{
		get {
			return _WaterfallManager.CurrentUpkeepProgress.LTATokenTarget;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool IsMinigameCooldown
	{
		get {
			return _WaterfallManager.IsMinigameCooldown;
		}
	}

	[Observe(ObserveFrequency.Frame)]
	public long MiniGameCooldownRemaining
	{
		get {
			return Math.Max(0, _WaterfallManager.MiniGameCooldownEndTimestamp - NetStatus.ServerTime);
		}
	}

	public int OptimumLavaRockCount
	{
		get {
			// The objective target is divided by a settings conversion factor, which defaults to
			// 1, for the token and fruit objectives. A target of 100 with a factor of 2.5 gives
			// 40. Mathf.RoundToInt rounds halves to even, so 10 / 4 = 2.5 gives 2. Any other
			// objective name returns the target unchanged.
			int lavaRocks = _WaterfallManager.DailyObjectiveTarget;
			if (_WaterfallManager.DailyObjectiveName == DAILY_OBJECTIVE_ID_LTA_TOKENS) {
				float ltaRewardConversion = _WaterfallManager.GetSettingsValueOrDefault<float>("LTARewardConversion", 1f);
				lavaRocks = Mathf.RoundToInt(lavaRocks / ltaRewardConversion);
			} else if (_WaterfallManager.DailyObjectiveName == DAILY_OBJECTIVE_ID_FRUITS) {
				float ltaRewardConversion = _WaterfallManager.GetSettingsValueOrDefault<float>("FruitConversion", 1f);
				lavaRocks = Mathf.RoundToInt(lavaRocks / ltaRewardConversion);
			}
			return lavaRocks;
		}
	}

	public void OnActivateClicked()
	{
		TryConsumeLTATokensAndActivateBoost ();
	}

	public bool TryConsumeLTATokensAndActivateBoost()
	{
		// The boost is drawn from the LTA progress or the upkeep progress, depending on mode, and
		// bindings refresh only when activation succeeds.
		bool boosActivated = false;
		if(_WaterfallManager.IsUpkeepMode == false)
		{
			boosActivated = _WaterfallManager.CurrentLTAProgress.TryConsumeLTATokensAndActivateBoost();
		}
		else
		{
			boosActivated = _WaterfallManager.CurrentUpkeepProgress.TryConsumeLTATokensAndActivateBoost();
		}

		if (boosActivated) {
			NotifyAllPropertiesChanged ();
		}

		return boosActivated;
	}

	private IEnumerator AutoActivateBoost(float t){
		yield return new WaitForSeconds (t);
		// Dialogs are closed and the boost dialog is shown only when activation actually succeeded
		// after the delay.
		if (TryConsumeLTATokensAndActivateBoost ()) {
			SVUIManager.Instance.CloseAllDialogs();
			_WaterfallManager.ShowBoostActivatedDialog ();
		}
	}

	public void ShowMilestone1Tooltip()
	{
		if (_Milestone1Tooltip != null) {
			// The tooltip is moved under the tooltip panel, and its old parent is saved so Hide
			// can put it back. All three tooltips share this one saved parent, so each Show must
			// be followed by its own Hide before another tooltip is shown.
			_ParentOfCurrentTooltipObject = _Milestone1Tooltip.transform.parent;
			_Milestone1Tooltip.transform.SetParent(_TootltipPanel.transform);
			_Milestone1Tooltip.SetActive(true);
		}
		// The view stat is counted even when the tooltip object is missing.
		StatManager.Instance.TrackCount ("dialog", "view", "waterfall", "milestone1_card", 1);
	}

	public void HideMilestone1Tooltip()
	{
		if (_Milestone1Tooltip != null) {
			// The tooltip goes back to the parent saved by Show, and the saved parent is then
			// cleared.
			_Milestone1Tooltip.transform.SetParent(_ParentOfCurrentTooltipObject);
			_ParentOfCurrentTooltipObject = null;
			_Milestone1Tooltip.SetActive(false);
		}
	}

	public void ShowMilestone2Tooltip()
	{
		if (_Milestone2Tooltip != null) {
			_ParentOfCurrentTooltipObject = _Milestone2Tooltip.transform.parent;
			_Milestone2Tooltip.transform.SetParent(_TootltipPanel.transform);
			_Milestone2Tooltip.SetActive(true);
		}
		StatManager.Instance.TrackCount ("dialog", "view", "waterfall", "milestone2_card", 1);
	}

	public void HideMilestone2Tooltip()
	{
		if (_Milestone2Tooltip != null) {
			_Milestone2Tooltip.transform.SetParent(_ParentOfCurrentTooltipObject);
			_ParentOfCurrentTooltipObject = null;
			_Milestone2Tooltip.SetActive(false);
		}
	}

	public void ShowMilestone3Tooltip()
	{
		if (_Milestone3Tooltip != null) {
			_ParentOfCurrentTooltipObject = _Milestone3Tooltip.transform.parent;
			_Milestone3Tooltip.transform.SetParent(_TootltipPanel.transform);
			_Milestone3Tooltip.SetActive(true);
		}
		StatManager.Instance.TrackCount ("dialog", "view", "waterfall", "milestone3_card", 1);
	}

	public void HideMilestone3Tooltip()
	{
		if (_Milestone3Tooltip != null) {
			_Milestone3Tooltip.transform.SetParent(_ParentOfCurrentTooltipObject);
			_ParentOfCurrentTooltipObject = null;
			_Milestone3Tooltip.SetActive(false);
		}
	}

	public void launchMinigame1ConversionDialog()
	{
		// Other dialogs are closed first, and the new dialog is initialized only if it opened.
		SVUIManager.Instance.CloseAllDialogs();
		WaterfallMinigame1ConversionViewModel dialog = SVUIManager.Instance.OpenCustomDialog<WaterfallMinigame1ConversionViewModel> ();
		if (dialog != null) {
			dialog.Initialize ();
		}

		string minigameName = WaterfallMinigameManager.Instance._minigame1Data.name;
		string featureNameType = _WaterfallManager.IsUpkeepMode ? "upkeep_ui": "building_ui";
		// The label joins the minigame's name with a suffix for the mode, such as
		// "<name>_reward_mode". The boost state is sent only in upkeep mode, and null is sent
		// otherwise.
		string ltaProgressType = minigameName + (_WaterfallManager.IsMinigameRewardModeActive ? "_reward_mode": "_lta_mode");
		string boostMatchType = _WaterfallManager.IsBoostActive ? "boost_active" : "boost_inactive";
		StatManager.Instance.TrackCount (featureNameType, "play", "waterfall", ltaProgressType, _WaterfallManager.IsUpkeepMode ? boostMatchType:null, LavaRockCount);
	}


	public void dooberBoostIconToTarget(int milestoneNumber, int dooberQty)
	{
		// Play the collect FX
		if (milestoneDooberOrigins != null && milestoneNumber < milestoneDooberOrigins.Length)
		{
			WaterfallMinigameManager.SprayUIDoober(BOOST_ICON_ID, dooberQty, milestoneDooberOrigins[milestoneNumber].transform.position, DOOBER_TARGET_BOOST_ID);
		}
	}

	private IEnumerator dooberLTAAfterDelay(int quantitiy, bool grant)
	{
		// The amount is stored as pending before the delay, so a CloseDialog during the wait still
		// commits it.
		_LTATokenPendingGrant = quantitiy;

		yield return new WaitForSeconds(1.25f);
		SVSoundManager.Instance.PlaySoundEvent("sndWaterfallMeter");
		
		WaterfallMinigameManager.SprayUIDoober(DAILY_OBJECTIVE_ID_LTA_TOKENS, quantitiy, ltaDooberOrigin.transform.position, DOOBER_TARGET_LTA_ID, true);

		// Without grant the tokens are only sprayed, and none are metered or added here.
		if (grant)
		{
			StartCoroutine (grantLTAAfterDelay (_LTATokenPendingGrant));
		}
	}

	private IEnumerator grantLTAAfterDelay(int quantitiy)
	{
		// Meter the doobers out visibly into the progress bar, one token at a time.
		while (quantitiy > 0) {
			yield return new WaitForSeconds (0.15f);
			_PrevProgress = Progress;
			quantitiy -= 1;
			_CachedLTATokenCount += 1;
			NotifyAllPropertiesChanged ();
		}

		// The full pending amount is committed once, using the field and not the counted-down
		// parameter.
		_WaterfallManager.AddLTAToken (_LTATokenPendingGrant);
		_LTATokenPendingGrant = 0;
		NotifyAllPropertiesChanged ();

		// A pending milestone claim takes priority over auto-activating a ready boost, and at most
		// one of the two is started.
		if (_WaterfallManager.CurrentLTAProgress.IsPendingUnclaimedMilestone) {
			StartCoroutine(ShowMilestoneClaimDialogAfterDelay (0.1f));
		} else if (_WaterfallManager.IsBoostReadyToActivate) {
			StartCoroutine (AutoActivateBoost (0.1f));
		}
	}

	public void dooberLTAToProgressBar(int quantitiy, bool grant)
	{
		StartCoroutine (dooberLTAAfterDelay (quantitiy, grant));
	}
	
	void UpdateSliderMilestones()
	{
		if (_LTASlider == null) {
			return;
		}

		// Each mark is placed at the cumulative target for milestone i+1 divided by the overall
		// target. For example, 50 tokens up to milestone 1 with a total of 200 puts the mark at
		// 0.25. The loop index starts at zero while milestone numbers start at one.
		float ltaTarget = _WaterfallManager.LTATokenTarget;

		for (int i = 0; i < _LTASlider.Milestones.Count; i++) {
			var milestone = _LTASlider.Milestones [i];
			float ltaTokensUptoMilestone = _WaterfallManager.GetLTATokenTargetUptoMilestone (i + 1);
			float slidervalueForMilestone = ltaTokensUptoMilestone / ltaTarget;
			milestone.Value = slidervalueForMilestone;
		}

		// Marks are updated only after every milestone value has been set.
		_LTASlider.UpdateMilestones ();

	}
	
	public void CloseDialog()
	{
		// Any tokens still pending are added to the manager before closing, so they reach it even
		// when metering has not finished.
		if(_LTATokenPendingGrant > 0){
			_WaterfallManager.AddLTAToken(_LTATokenPendingGrant);
		}
		_LTATokenPendingGrant = 0;
		SVUIManager.Instance.CloseDialog(this.gameObject);
	}
}

}
