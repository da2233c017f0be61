public partial class ViewModelCacheManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Starts this part of the registration chain. It records a breadcrumb, makes twenty
    /// registrations for the critter dialog and habitat cell classes, and calls
    /// RegisterFunctionTypes16 as its last step. Every method here has that shape, so one call to
    /// RegisterFunctionTypes15 runs methods 15 through 28 nested inside each other and then enters
    /// RegisterFunctionTypes29. Nothing catches exceptions, so a throw in any registration unwinds
    /// every enclosing method and skips the rest of that batch and all later ones.
    /// </summary>
    private void RegisterFunctionTypes15() {
		// The breadcrumb is recorded before any registration in the batch, so if one of the twenty
		// calls below fails, the last breadcrumb logged names this batch. Keep the number in the
		// text equal to the method's number when batches are added or renumbered.
		CrittercismAndroid.LeaveBreadcrumb("Start of function 15");
		// Each RegisterFunctionType line names a class first and a second type argument, and every
		// distinct pair is a separate generic instantiation. That is why CritterCollectionDialog
		// needs eight lines here, one for each second argument from a cell-model array to
		// string[].
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, CritterHabitatCellModel[]>();
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, ProtoCritter>();
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, ProtoCritterHabitat.UI_BACKGROUND>();
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, bool>();
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, int>();
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, string>();
		// string and string[] are different type arguments, so the array pair does not cover the
		// element pair, nor the reverse.
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, string[]>();
		// RegisterActionType takes only the class, and here it follows that class's function
		// pairs. Not every class gets one: CritterDropCell and CritterHabitatFeedCell have none in
		// this batch.
		DelegateSupport.RegisterActionType<CritterCollectionDialog>();
		DelegateSupport.RegisterFunctionType<CritterDropCell, string>();
		DelegateSupport.RegisterFunctionType<CritterHabitatCell, bool>();
		DelegateSupport.RegisterFunctionType<CritterHabitatCell, int>();
		DelegateSupport.RegisterFunctionType<CritterHabitatCell, string>();
		DelegateSupport.RegisterActionType<CritterHabitatCell>();
		DelegateSupport.RegisterFunctionType<CritterHabitatFeedCell, ProtoCritterHabitat>();
		DelegateSupport.RegisterFunctionType<CritterHabitatFeedCell, int>();
		DelegateSupport.RegisterFunctionType<CritterHabitatFeedCell, string>();
		DelegateSupport.RegisterFunctionType<CritterHabitatFeedWindow, bool>();
		DelegateSupport.RegisterFunctionType<CritterHabitatFeedWindow, int>();
		DelegateSupport.RegisterActionType<CritterHabitatFeedWindow>();
		// The call to the next batch must stay the final statement. A registration placed after it
		// would run only after batch 16 onward, and everything those batches call, had finished.
		RegisterFunctionTypes16();
	}

	/// <summary>
	/// Second link of the chain, reached from RegisterFunctionTypes15. It makes twenty
	/// registrations for the habitat level, visual controller, mission task and new-card classes,
	/// then passes on to RegisterFunctionTypes17.
	/// </summary>
	private void RegisterFunctionTypes16() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 16");
		DelegateSupport.RegisterFunctionType<CritterHabitatLevelCell, object[]>();
		DelegateSupport.RegisterFunctionType<CritterHabitatLevelCell, string>();
		DelegateSupport.RegisterFunctionType<CritterHabitatLevelupDialog, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
		DelegateSupport.RegisterFunctionType<CritterHabitatLevelupDialog, bool>();
		DelegateSupport.RegisterFunctionType<CritterHabitatLevelupDialog, int>();
		DelegateSupport.RegisterFunctionType<CritterHabitatLevelupDialog, object[]>();
		DelegateSupport.RegisterFunctionType<CritterHabitatLevelupDialog, string>();
		// CritterHabitatVisualController is paired with its own nested VisualState type and with
		// CritterHabitatState on separate lines, because a nested type is its own type argument.
		// The same VisualState is paired with CritterVisualController in the next batch.
		DelegateSupport.RegisterFunctionType<CritterHabitatVisualController, CritterHabitatState>();
		DelegateSupport.RegisterFunctionType<CritterHabitatVisualController, CritterHabitatVisualController.VisualState>();
		DelegateSupport.RegisterFunctionType<CritterHabitatVisualController, FastFinishParams>();
		DelegateSupport.RegisterFunctionType<CritterHabitatVisualController, bool>();
		DelegateSupport.RegisterFunctionType<CritterHabitatVisualController, string>();
		DelegateSupport.RegisterActionType<CritterHabitatVisualController>();
		DelegateSupport.RegisterFunctionType<CritterLevelupHeartCell, bool>();
		DelegateSupport.RegisterFunctionType<CritterMissionTaskCell, bool>();
		DelegateSupport.RegisterFunctionType<CritterMissionTaskCell, int>();
		DelegateSupport.RegisterFunctionType<CritterMissionTaskCell, string>();
		DelegateSupport.RegisterActionType<CritterMissionTaskCell>();
		// CritterNewCard's function pairs end this batch, while its action registration opens the
		// next one. Batches are cut at exactly twenty calls, not at class boundaries, so one
		// class's lines can be split across two methods.
		DelegateSupport.RegisterFunctionType<CritterNewCard, ProtoCritter.RARITY>();
		DelegateSupport.RegisterFunctionType<CritterNewCard, string>();
		// Continues with batch 17. Removing this call would drop every registration from batch 17
		// onward, since nothing else in this chain calls those methods.
		RegisterFunctionTypes17();
	}

	/// <summary>
	/// Third link. It makes twenty registrations, starting with the action pair held over from
	/// CritterNewCard and covering the photo, reward, orderboard and message-of-the-day classes,
	/// then calls RegisterFunctionTypes18.
	/// </summary>
	private void RegisterFunctionTypes17() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 17");
		DelegateSupport.RegisterActionType<CritterNewCard>();
		DelegateSupport.RegisterFunctionType<CritterPhotoViewModel, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
		DelegateSupport.RegisterFunctionType<CritterPhotoViewModel, string>();
		DelegateSupport.RegisterActionType<CritterPhotoViewModel>();
		DelegateSupport.RegisterFunctionType<CritterRewardCell, int>();
		DelegateSupport.RegisterFunctionType<CritterRewardCell, string>();
		// ItemReward[] here and List<ItemReward> in later batches are distinct type arguments, so
		// a class that exposes both shapes needs both pairs.
		DelegateSupport.RegisterFunctionType<CrittersActiveOrderboardViewModel, ItemReward[]>();
		// CrittersEUMOTD has six function pairs and one action pair, the most of any class in this
		// batch. int and float appear on separate lines because they are different types.
		DelegateSupport.RegisterFunctionType<CrittersEUMOTD, CritterCenter>();
		DelegateSupport.RegisterFunctionType<CrittersEUMOTD, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<CrittersEUMOTD, ProtoMotd>();
		DelegateSupport.RegisterFunctionType<CrittersEUMOTD, bool>();
		DelegateSupport.RegisterFunctionType<CrittersEUMOTD, int>();
		DelegateSupport.RegisterFunctionType<CrittersEUMOTD, float>();
		DelegateSupport.RegisterActionType<CrittersEUMOTD>();
		DelegateSupport.RegisterFunctionType<CrittersOrderboardViewModel, ItemReward[]>();
		DelegateSupport.RegisterFunctionType<CrittersOrderboardViewModel, bool>();
		DelegateSupport.RegisterActionType<CrittersOrderboardViewModel>();
		DelegateSupport.RegisterFunctionType<CritterVisualController, CritterHabitatVisualController.VisualState>();
		DelegateSupport.RegisterFunctionType<CritterVisualController, ProtoCritter>();
		DelegateSupport.RegisterFunctionType<CritterVisualController, string>();
		RegisterFunctionTypes18();
	}

	/// <summary>
	/// Fourth link. It registers the crop seed and harvest classes and the first cruise-ship view
	/// models, twenty calls in all, then continues to RegisterFunctionTypes19.
	/// </summary>
	private void RegisterFunctionTypes18() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 18");
		DelegateSupport.RegisterFunctionType<CropHarvestCell, string>();
		DelegateSupport.RegisterFunctionType<CropSeedCell, bool>();
		DelegateSupport.RegisterFunctionType<CropSeedCell, int>();
		DelegateSupport.RegisterFunctionType<CropSeedCell, string>();
		DelegateSupport.RegisterFunctionType<CropSeedWindow, bool>();
		DelegateSupport.RegisterActionType<CropSeedWindow>();
		DelegateSupport.RegisterFunctionType<CruiseItemRewardCellViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipBoostViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipBoostViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipClubGoalViewModel, bool>();
		// A fully qualified generic type argument like this list of leaderboard player data is
		// still one pair. The same list type is registered again for the leaderboard view model,
		// both rewards view models and the top-contributor dialog, one line for each class.
		DelegateSupport.RegisterFunctionType<CruiseShipClubGoalViewModel, System.Collections.Generic.List<Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData>>();
		DelegateSupport.RegisterFunctionType<CruiseShipClubGoalViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipClubGoalViewModel, float>();
		DelegateSupport.RegisterFunctionType<CruiseShipClubGoalViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipClubGoalViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipExcursionRewardViewModel, BaseReward[]>();
		DelegateSupport.RegisterActionType<CruiseShipExcursionRewardViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipExcursionViewModel, bool>();
		// CruiseShipExcursionViewModel's pairs start here with bool and two list types. Its int,
		// long, float and string pairs and its action pair carry on at the top of
		// RegisterFunctionTypes19, again because the batch is cut at twenty calls.
		DelegateSupport.RegisterFunctionType<CruiseShipExcursionViewModel, System.Collections.Generic.List<CruiseShipActiveMemberModel>>();
		DelegateSupport.RegisterFunctionType<CruiseShipExcursionViewModel, System.Collections.Generic.List<VisitorSlotModel>>();
		RegisterFunctionTypes19();
	}

	/// <summary>
	/// Fifth link. It finishes CruiseShipExcursionViewModel, registers the final-stat, flag,
	/// gameboard, HUD button, intro message and cooldown-cell classes, then calls
	/// RegisterFunctionTypes20.
	/// </summary>
	private void RegisterFunctionTypes19() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 19");
		DelegateSupport.RegisterFunctionType<CruiseShipExcursionViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipExcursionViewModel, long>();
		DelegateSupport.RegisterFunctionType<CruiseShipExcursionViewModel, float>();
		DelegateSupport.RegisterFunctionType<CruiseShipExcursionViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipExcursionViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipFinalStatCellViewModel, Friend>();
		DelegateSupport.RegisterFunctionType<CruiseShipFinalStatCellViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipFinalStatCellViewModel, int>();
		// A generic argument is matched by exact type. Pairs naming this base class are therefore
		// separate from pairs naming any other class, including one derived from it.
		DelegateSupport.RegisterFunctionType<CruiseShipFlagViewModelBase, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipFlagViewModelBase, string>();
		DelegateSupport.RegisterActionType<CruiseShipFlagViewModelBase>();
		DelegateSupport.RegisterFunctionType<CruiseShipGameboardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipGameboardViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipGameboardViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipHUDButtonViewModel, bool>();
		DelegateSupport.RegisterActionType<CruiseShipHUDButtonViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipIntroMotdViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<CruiseShipIntroMotdViewModel, ProtoMotd>();
		DelegateSupport.RegisterActionType<CruiseShipIntroMotdViewModel>();
		// Only the bool pair of CruiseShipLeaderboardCooldownCellViewModel fits in this batch. Its
		// long, string and action pairs open RegisterFunctionTypes20.
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardCooldownCellViewModel, bool>();
		RegisterFunctionTypes20();
	}

	/// <summary>
	/// Sixth link. It makes twenty registrations for the leaderboard cooldown cell, guild cell and
	/// leaderboard view models, then calls RegisterFunctionTypes21.
	/// </summary>
	private void RegisterFunctionTypes20() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 20");
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardCooldownCellViewModel, long>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardCooldownCellViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipLeaderboardCooldownCellViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardGuildCellViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardGuildCellViewModel, long>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardGuildCellViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipLeaderboardGuildCellViewModel>();
		// For the guild cell, and for the leaderboard and league view models below, the GameObject
		// and reward-info pairs come after the action registration, so per-class lines are not in
		// one strict order. Moving lines within a batch changes only when each call runs; the same
		// set of pairs is made as long as none of them throws.
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardGuildCellViewModel, UnityEngine.GameObject>();
		// The second argument here is an array of a type nested in another class's view model. The
		// same pair shape repeats for CruiseShipLeaderboardViewModel at the end of this batch.
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardGuildCellViewModel, WCTournament_LeaderboardMember_RewardViewModel.RewardInfo[]>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, Friend>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, Legacy.Wellezo.Dravalin.MarketV2Entity.MarketV2EntityBoost>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, System.Collections.Generic.List<Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData>>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, long>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, float>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipLeaderboardViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, UnityEngine.GameObject>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeaderboardViewModel, WCTournament_LeaderboardMember_RewardViewModel.RewardInfo[]>();
		RegisterFunctionTypes21();
	}

	/// <summary>
	/// Seventh link. It registers the league, main, meter reward, orderboard dialog and order cell
	/// view models, then hands on to RegisterFunctionTypes22 with the order cell only partly
	/// covered.
	/// </summary>
	private void RegisterFunctionTypes21() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 21");
		DelegateSupport.RegisterFunctionType<CruiseShipLeagueViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeagueViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeagueViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipLeagueViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipLeagueViewModel, UnityEngine.GameObject>();
		DelegateSupport.RegisterFunctionType<CruiseShipMainViewModel, bool>();
		DelegateSupport.RegisterActionType<CruiseShipMainViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipMeterRewardCellViewModel, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
		DelegateSupport.RegisterFunctionType<CruiseShipMeterRewardCellViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipMeterRewardCellViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipMeterRewardCellViewModel, string>();
		DelegateSupport.RegisterFunctionType<CruiseShipOrderboardDialogViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipOrderboardDialogViewModel, System.Collections.Generic.List<CruiseShipOrderModel>>();
		DelegateSupport.RegisterFunctionType<CruiseShipOrderboardDialogViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipOrderboardDialogViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipOrderboardDialogViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipOrderCellViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipOrderCellViewModel, System.Collections.Generic.List<OrderTask>>();
		DelegateSupport.RegisterFunctionType<CruiseShipOrderCellViewModel, int>();
		// CruiseShipOrderCellViewModel's bool, list, int and long pairs close this batch. Its
		// string, string[] and action pairs are the first three calls of the next one.
		DelegateSupport.RegisterFunctionType<CruiseShipOrderCellViewModel, long>();
		RegisterFunctionTypes22();
	}

	/// <summary>
	/// Eighth link. It completes the order cell, registers the reward cell and the phase 3, phase 4
	/// and main rewards view models, and stops partway through CruiseShipRewardsViewModel before
	/// calling RegisterFunctionTypes23.
	/// </summary>
	private void RegisterFunctionTypes22() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 22");
		DelegateSupport.RegisterFunctionType<CruiseShipOrderCellViewModel, string>();
		DelegateSupport.RegisterFunctionType<CruiseShipOrderCellViewModel, string[]>();
		DelegateSupport.RegisterActionType<CruiseShipOrderCellViewModel>();
		// CruiseShipRewardCellViewModel gets only an action registration, with no function pairs
		// anywhere in this chain.
		DelegateSupport.RegisterActionType<CruiseShipRewardCellViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase3ViewModel, bool>();
		// Dictionary<string, int> is a single closed generic type. It is registered separately for
		// the phase 3 and main rewards view models because each pair is tied to one class.
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase3ViewModel, System.Collections.Generic.Dictionary<string, int>>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase3ViewModel, System.Collections.Generic.List<Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData>>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase3ViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase3ViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipRewardsPhase3ViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase4ViewModel, BaseReward[]>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase4ViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase4ViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsPhase4ViewModel, string>();
		DelegateSupport.RegisterActionType<CruiseShipRewardsPhase4ViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsViewModel, System.Collections.Generic.Dictionary<string, int>>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsViewModel, System.Collections.Generic.List<Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData>>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipRewardsViewModel, float>();
		RegisterFunctionTypes23();
	}

	/// <summary>
	/// Ninth link. It opens with the action pair held over from CruiseShipRewardsViewModel,
	/// registers the stats, top-contributor and updateable-order classes, and starts the second
	/// intro message class before calling RegisterFunctionTypes24.
	/// </summary>
	private void RegisterFunctionTypes23() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 23");
		DelegateSupport.RegisterActionType<CruiseShipRewardsViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipStatsViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipStatsViewModel, System.Collections.Generic.List<CruiseShipActiveMemberModel>>();
		DelegateSupport.RegisterFunctionType<CruiseShipStatsViewModel, System.Collections.Generic.List<CruiseShipOrderModel>>();
		DelegateSupport.RegisterActionType<CruiseShipStatsViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipTopContributorDialogViewModel, System.Collections.Generic.List<Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData>>();
		DelegateSupport.RegisterFunctionType<CruiseShipTopContributorViewModel, Friend>();
		DelegateSupport.RegisterFunctionType<CruiseShipTopContributorViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipTopContributorViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipTopContributorViewModel, string>();
		// CruiseShipUpdateableOrderViewModel has the most lines in this batch: seven function
		// pairs, including two list types and both string and string[], plus an action pair.
		DelegateSupport.RegisterFunctionType<CruiseShipUpdateableOrderViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipUpdateableOrderViewModel, System.Collections.Generic.List<ItemReward>>();
		DelegateSupport.RegisterFunctionType<CruiseShipUpdateableOrderViewModel, System.Collections.Generic.List<OrderTask>>();
		DelegateSupport.RegisterFunctionType<CruiseShipUpdateableOrderViewModel, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipUpdateableOrderViewModel, long>();
		DelegateSupport.RegisterFunctionType<CruiseShipUpdateableOrderViewModel, string>();
		DelegateSupport.RegisterFunctionType<CruiseShipUpdateableOrderViewModel, string[]>();
		DelegateSupport.RegisterActionType<CruiseShipUpdateableOrderViewModel>();
		DelegateSupport.RegisterFunctionType<CruiseShipV2IntroMotdViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<CruiseShipV2IntroMotdViewModel, ProtoMotd>();
		RegisterFunctionTypes24();
	}

	/// <summary>
	/// Tenth link. It completes the second intro message class, registers the cruise-ship base view
	/// model and the chest, cooldown picture and reward info classes, and begins the daily login
	/// bonus classes before calling RegisterFunctionTypes25.
	/// </summary>
	private void RegisterFunctionTypes24() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 24");
		DelegateSupport.RegisterActionType<CruiseShipV2IntroMotdViewModel>();
		// CruiseShipViewModelBase gets eight function pairs and no action registration anywhere in
		// the chain from 15 to 28.
		DelegateSupport.RegisterFunctionType<CruiseShipViewModelBase, CruiseShip>();
		DelegateSupport.RegisterFunctionType<CruiseShipViewModelBase, bool>();
		DelegateSupport.RegisterFunctionType<CruiseShipViewModelBase, System.Collections.Generic.List<ItemReward>>();
		// A list of key-value pairs of ItemReward and bool nests three generic levels, but it is
		// still one type argument and so one pair.
		DelegateSupport.RegisterFunctionType<CruiseShipViewModelBase, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemReward, bool>>>();
		DelegateSupport.RegisterFunctionType<CruiseShipViewModelBase, int>();
		DelegateSupport.RegisterFunctionType<CruiseShipViewModelBase, long>();
		DelegateSupport.RegisterFunctionType<CruiseShipViewModelBase, float>();
		DelegateSupport.RegisterFunctionType<CruiseShipViewModelBase, string>();
		DelegateSupport.RegisterFunctionType<CTMChestCollectViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CTMChestCollectViewModel, int>();
		DelegateSupport.RegisterActionType<CTMChestCollectViewModel>();
		DelegateSupport.RegisterFunctionType<CTMCoolDownProfilePicViewModel, Friend>();
		DelegateSupport.RegisterFunctionType<CTMCoolDownProfilePicViewModel, string>();
		DelegateSupport.RegisterActionType<CTMCoolDownProfilePicViewModel>();
		DelegateSupport.RegisterFunctionType<CTMRewardInfoViewModel, string>();
		DelegateSupport.RegisterActionType<CTMRewardInfoViewModel>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonus_Confirmation_ViewModel, string>();
		DelegateSupport.RegisterActionType<DailyLoginBonus_Confirmation_ViewModel>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonus_Date_ViewModel, BaseReward[]>();
		RegisterFunctionTypes25();
	}

	/// <summary>
	/// Eleventh link. It finishes DailyLoginBonus_Date_ViewModel, registers the login series,
	/// gameboard prop, login message, objective, dragon merchant and help card classes, and starts
	/// DynamicBoostConfigViewModel before calling RegisterFunctionTypes26.
	/// </summary>
	private void RegisterFunctionTypes25() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 25");
		DelegateSupport.RegisterFunctionType<DailyLoginBonus_Date_ViewModel, int>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonus_Date_ViewModel, string>();
		DelegateSupport.RegisterActionType<DailyLoginBonus_Date_ViewModel>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonus_Series_ViewModel, bool>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonus_Series_ViewModel, System.Collections.Generic.List<ProtoDailyLoginSeriesReward_Date>>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonus_Series_ViewModel, int>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonus_Series_ViewModel, string>();
		DelegateSupport.RegisterActionType<DailyLoginBonus_Series_ViewModel>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonusGameboardProp, bool>();
		DelegateSupport.RegisterActionType<DailyLoginBonusGameboardProp>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonusMotdViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<DailyLoginBonusMotdViewModel, ProtoMotd>();
		DelegateSupport.RegisterActionType<DailyLoginBonusMotdViewModel>();
		// DailyObjectiveCompletedViewModel has only an action registration in this chain.
		DelegateSupport.RegisterActionType<DailyObjectiveCompletedViewModel>();
		DelegateSupport.RegisterFunctionType<DragonMerchantCompleteViewModel, bool>();
		DelegateSupport.RegisterFunctionType<DragonMerchantCompleteViewModel, System.Collections.Generic.List<Friend>>();
		DelegateSupport.RegisterActionType<DragonMerchantCompleteViewModel>();
		DelegateSupport.RegisterFunctionType<DragonMerchantHelpCard, Friend>();
		DelegateSupport.RegisterFunctionType<DynamicBoostConfigViewModel, BoostConfig>();
		DelegateSupport.RegisterFunctionType<DynamicBoostConfigViewModel, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
		// DynamicBoostConfigViewModel's BoostConfig and localizer token pairs end this batch. Its
		// nested Rarity, bool, int and string pairs continue at the top of
		// RegisterFunctionTypes26, and it has no action pair.
		RegisterFunctionTypes26();
	}

	/// <summary>
	/// Twelfth link. It completes the boost config class, registers the critter HUD, friend code,
	/// geode and event board classes, and stops partway through EventBoardEventViewModel before
	/// calling RegisterFunctionTypes27.
	/// </summary>
	private void RegisterFunctionTypes26() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 26");
		DelegateSupport.RegisterFunctionType<DynamicBoostConfigViewModel, ProtoBoostConfig.Rarity>();
		DelegateSupport.RegisterFunctionType<DynamicBoostConfigViewModel, bool>();
		DelegateSupport.RegisterFunctionType<DynamicBoostConfigViewModel, int>();
		DelegateSupport.RegisterFunctionType<DynamicBoostConfigViewModel, string>();
		DelegateSupport.RegisterFunctionType<EACritterHUD, bool>();
		DelegateSupport.RegisterFunctionType<EACritterHUD, float>();
		DelegateSupport.RegisterActionType<EACritterHUD>();
		DelegateSupport.RegisterFunctionType<EnterFriendCodeViewModel, bool>();
		// The two geode classes have action registrations only, with no function pairs.
		DelegateSupport.RegisterActionType<Event011MainGeode>();
		DelegateSupport.RegisterActionType<Event011TempGeode>();
		DelegateSupport.RegisterFunctionType<EventBoardEventMilestoneStatusViewModel, bool>();
		DelegateSupport.RegisterFunctionType<EventBoardEventMilestoneStatusViewModel, int>();
		DelegateSupport.RegisterFunctionType<EventBoardEventMilestoneStatusViewModel, string>();
		// EventBoardEventViewModel has eight function pairs in all, seven here and its string pair
		// at the top of RegisterFunctionTypes27, followed there by its action pair.
		DelegateSupport.RegisterFunctionType<EventBoardEventViewModel, EventBoardEvent>();
		DelegateSupport.RegisterFunctionType<EventBoardEventViewModel, EventBoardEventMilestoneStatusModel[]>();
		DelegateSupport.RegisterFunctionType<EventBoardEventViewModel, EventBoardEventPool>();
		DelegateSupport.RegisterFunctionType<EventBoardEventViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<EventBoardEventViewModel, ProtoMotd>();
		DelegateSupport.RegisterFunctionType<EventBoardEventViewModel, bool>();
		DelegateSupport.RegisterFunctionType<EventBoardEventViewModel, float>();
		RegisterFunctionTypes27();
	}

	/// <summary>
	/// Thirteenth link. It finishes the event board classes, registers the event context, gem main,
	/// gem progress task and gem progress view models, and passes on to RegisterFunctionTypes28
	/// before the gem progress action pair.
	/// </summary>
	private void RegisterFunctionTypes27() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 27");
		DelegateSupport.RegisterFunctionType<EventBoardEventViewModel, string>();
		DelegateSupport.RegisterActionType<EventBoardEventViewModel>();
		DelegateSupport.RegisterFunctionType<EventBoardViewModel, bool>();
		DelegateSupport.RegisterActionType<EventBoardViewModel>();
		// The interface IEventTypeV2Context is used as a second argument for three classes: here,
		// for the gem main view model and for the building view model, with one line each.
		DelegateSupport.RegisterFunctionType<EventV2_ContextViewModel, IEventTypeV2Context>();
		DelegateSupport.RegisterFunctionType<EventV2_ContextViewModel, string>();
		DelegateSupport.RegisterActionType<EventV2_ContextViewModel>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_MainViewModel, IEventTypeV2Context>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_MainViewModel, ProtoEventV2GemTab[]>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_MainViewModel, bool>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_MainViewModel, int>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_MainViewModel, string>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_MainViewModel, string[]>();
		DelegateSupport.RegisterActionType<EventV2_GEM_MainViewModel>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_ProgressTaskViewModel, int>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_ProgressTaskViewModel, string>();
		DelegateSupport.RegisterActionType<EventV2_GEM_ProgressTaskViewModel>();
		// This TaskState pair comes after the action registration for the same class, another
		// place where per-class lines are not in a fixed order.
		DelegateSupport.RegisterFunctionType<EventV2_GEM_ProgressTaskViewModel, TaskState>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_ProgressViewModel, long>();
		DelegateSupport.RegisterFunctionType<EventV2_GEM_ProgressViewModel, string>();
		RegisterFunctionTypes28();
	}

	/// <summary>
	/// Fourteenth link. It registers the gem progress action pair, the offer slot, building,
	/// expired and explorer intro classes and the farm scene dialog. Its last step calls
	/// RegisterFunctionTypes29, so the chain started at 15 finishes only when that call returns.
	/// </summary>
	private void RegisterFunctionTypes28() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 28");
		DelegateSupport.RegisterActionType<EventV2_GEM_ProgressViewModel>();
		DelegateSupport.RegisterFunctionType<EventV2_OfferSlotViewModel, bool>();
		DelegateSupport.RegisterFunctionType<EventV2_OfferSlotViewModel, int>();
		DelegateSupport.RegisterFunctionType<EventV2_OfferSlotViewModel, long>();
		DelegateSupport.RegisterFunctionType<EventV2_OfferSlotViewModel, string>();
		DelegateSupport.RegisterActionType<EventV2_OfferSlotViewModel>();
		DelegateSupport.RegisterFunctionType<EventV2BuildingViewModel, IEventTypeV2Context>();
		DelegateSupport.RegisterFunctionType<EventV2BuildingViewModel, bool>();
		DelegateSupport.RegisterFunctionType<EventV2BuildingViewModel, string>();
		DelegateSupport.RegisterActionType<EventV2BuildingViewModel>();
		DelegateSupport.RegisterFunctionType<ExpiredDialog, bool>();
		DelegateSupport.RegisterFunctionType<ExpiredDialog, int>();
		DelegateSupport.RegisterFunctionType<ExpiredDialog, string>();
		DelegateSupport.RegisterActionType<ExpiredDialog>();
		DelegateSupport.RegisterFunctionType<ExplorerIntroDialog, string>();
		DelegateSupport.RegisterActionType<ExplorerIntroDialog>();
		// FarmSceneRewardCell[] is an array of a cell type. Like the other array pairs, it is
		// distinct from any pair that uses the element type.
		DelegateSupport.RegisterFunctionType<FarmSceneDialog, FarmSceneRewardCell[]>();
		DelegateSupport.RegisterFunctionType<FarmSceneDialog, bool>();
		DelegateSupport.RegisterFunctionType<FarmSceneDialog, string>();
		DelegateSupport.RegisterActionType<FarmSceneDialog>();
		// Last call of this part of the chain. An exception from RegisterFunctionTypes29, or from
		// anything it calls, passes back up through batches 28 to 15 without running any of their
		// remaining lines.
		RegisterFunctionTypes29();
	}
	
}
