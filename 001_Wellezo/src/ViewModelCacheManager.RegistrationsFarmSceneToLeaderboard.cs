/*
 * Registers a fixed list of generic type pairs with DelegateSupport, split into a chain of private
 * methods numbered 29 to 42 in which each method ends by calling the next. Each method first
 * leaves a Crittercism breadcrumb carrying its own number, then makes a batch of
 * RegisterFunctionType<T, R> calls, which pair a type such as a view model, dialog, cell or panel
 * with a concrete second type, and RegisterActionType<T> calls, which take only the one type. The
 * calls run strictly in sequence, with no branching and no fields read or written. Control reaches
 * the next method only after every call above it returns, and method 42 hands on to
 * RegisterFunctionTypes43. Batches are cut by position rather than by type, so one type's
 * registrations can straddle two neighbouring methods.
 */
using System.Collections.Generic;
using UnityEngine;
using FarmCity.DukeGateway;
using FarmCity_project_working.Scripts.Infrastructure.UI.Common;

public partial class ViewModelCacheManager : MonoBehaviour 
{
    /// <summary>
    /// Entry point of this file's part of the chain. Because it is private, only code inside
    /// ViewModelCacheManager can start it. Calling it runs methods 29 through 42 in order and then
    /// continues into method 43, so it should be started once from wherever the chain's earlier
    /// methods begin.
    /// </summary>
    private void RegisterFunctionTypes29()
	{

        // Placed first so the label is recorded before any registration in this batch. If a call
        // below throws, this label is the last one the chain left, which narrows the failure to
        // this method's list.
        CrittercismAndroid.LeaveBreadcrumb("Start of function 29");
        // Type arguments are fixed at compile time, so only the exact pairs written out in these
        // methods get a call. A new pair, such as FarmSceneRewardCell with a new result type, gets
        // no call unless a line is added for it.
        DelegateSupport.RegisterFunctionType<FarmSceneRewardCell, ProtoInventoryItem>();
        DelegateSupport.RegisterFunctionType<FarmSceneRewardCell, bool>();
        DelegateSupport.RegisterFunctionType<FarmSceneRewardCell, int>();
        DelegateSupport.RegisterFunctionType<FarmSceneRewardCell, string>();
        // FlashSaleHudViewModel appears only with int and has no action registration. Each type's
        // set of pairs is listed by hand rather than derived, so the sets differ from type to
        // type.
        DelegateSupport.RegisterFunctionType<FlashSaleHudViewModel, int>();
        DelegateSupport.RegisterFunctionType<FlashSaleMOTD, MotdMainDialog>();
        DelegateSupport.RegisterFunctionType<FlashSaleMOTD, ProtoMotd>();
        // The action form takes one type argument. Many types in this chain get one action call
        // after their function pairs, though some, such as FarmSceneRewardCell above, get none.
        DelegateSupport.RegisterActionType<FlashSaleMOTD>();
        DelegateSupport.RegisterFunctionType<FreeGiftWithPurchasePanel, MotdMainDialog>();
        DelegateSupport.RegisterFunctionType<FreeGiftWithPurchasePanel, ProtoMotd>();
        DelegateSupport.RegisterFunctionType<FreeGiftWithPurchasePanel, float>();
        DelegateSupport.RegisterActionType<FreeGiftWithPurchasePanel>();
        DelegateSupport.RegisterFunctionType<FriendProfileImageViewModel, Friend>();
        DelegateSupport.RegisterFunctionType<FriendProfileImageViewModel, bool>();
        DelegateSupport.RegisterFunctionType<FriendProfileImageViewModel, int>();
        DelegateSupport.RegisterFunctionType<FriendProfileImageViewModel, string>();
        DelegateSupport.RegisterFunctionType<FTUEItemCount, int>();
        DelegateSupport.RegisterActionType<FTUEItemCount>();
        // CatchTheMonkeyMapViewModel's pairs continue in RegisterFunctionTypes30 with string[] and
        // its action call. A search for one type's registrations has to cover the neighbouring
        // method as well.
        DelegateSupport.RegisterFunctionType<Game.CatchTheMonkey.CatchTheMonkeyMapViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.CatchTheMonkey.CatchTheMonkeyMapViewModel, long>();
        // The hand-off comes after every registration in this batch. There is no try/catch, so an
        // exception above skips this call and every later method in the chain.
        this.RegisterFunctionTypes30();
	}

	/// <summary>
	/// Second link. It finishes CatchTheMonkeyMapViewModel from the previous method, then covers
	/// the remaining CatchTheMonkey types, one Orderboard cell type and the start of the Waterfall
	/// types.
	/// </summary>
	private void RegisterFunctionTypes30()
	{

        // The label number matches the method suffix. If a batch is added or split, keeping these
        // two in step keeps the breadcrumb trail readable.
        CrittercismAndroid.LeaveBreadcrumb("Start of function 30");
        // string[] is a distinct type argument from string. Arrays and closed generic types each
        // need their own line, even when the element type is already registered for the same
        // owner.
        DelegateSupport.RegisterFunctionType<Game.CatchTheMonkey.CatchTheMonkeyMapViewModel, string[]>();
        DelegateSupport.RegisterActionType<Game.CatchTheMonkey.CatchTheMonkeyMapViewModel>();
        DelegateSupport.RegisterFunctionType<Game.CatchTheMonkey.CatchTheMonkeySoloModeViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.CatchTheMonkey.CtmLootCrateViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.CatchTheMonkey.CtmLootCrateViewModel, long>();
        DelegateSupport.RegisterFunctionType<Game.UI.Orderboard.CtmOrderTaskCellViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.UI.Orderboard.CtmOrderTaskCellViewModel, int>();
        DelegateSupport.RegisterFunctionType<Game.UI.Orderboard.CtmOrderTaskCellViewModel, string>();
        DelegateSupport.RegisterActionType<Game.UI.Orderboard.CtmOrderTaskCellViewModel>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallBoostActivatedViewModel, bool>();
        // List<string> is a closed generic type, registered separately from the plain string pair
        // on the line after it. The same four pairs plus an action call repeat for
        // WaterfallBoostViewModel below.
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallBoostActivatedViewModel, List<string>>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallBoostActivatedViewModel, int>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallBoostActivatedViewModel, string>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallBoostActivatedViewModel>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallBoostViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallBoostViewModel, List<string>>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallBoostViewModel, int>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallBoostViewModel, string>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallBoostViewModel>();
        // WaterfallCollectDecoViewModel's action call is the first line of
        // RegisterFunctionTypes31, so this type is also split across two methods.
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallCollectDecoViewModel, string>();
        this.RegisterFunctionTypes31();
	}

	/// <summary>
	/// Third link. It covers most of the Waterfall view model types, including the main screen type
	/// with six function pairs.
	/// </summary>
	private void RegisterFunctionTypes31()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 31");
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallCollectDecoViewModel>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallLTAPartViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallLTAPartViewModel, List<string>>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallLTAPartViewModel, int>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallLTAPartViewModel, string>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallLTAPartViewModel>();
        // Game.Waterfall.LTAMilestoneStates is written with its full dotted name here and again
        // for WaterfallV2MenuScreenViewModel in RegisterFunctionTypes32.
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMainScreenViewModel, Game.Waterfall.LTAMilestoneStates>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMainScreenViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMainScreenViewModel, int>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMainScreenViewModel, long>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMainScreenViewModel, float>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMainScreenViewModel, string>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallMainScreenViewModel>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMilestoneClaimViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMilestoneClaimViewModel, int>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMilestoneClaimViewModel, string>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallMilestoneClaimViewModel>();
        // WaterfallMilestoneCompletedViewModel pairs with float and string but not with bool or
        // int, unlike the claim view model just above.
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMilestoneCompletedViewModel, float>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallMilestoneCompletedViewModel, string>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallMilestoneCompletedViewModel>();
        this.RegisterFunctionTypes32();
	}

	/// <summary>
	/// Fourth link. It ends the Waterfall types, including the V2 menu screen and minigame card
	/// types, and starts the GameOfChance cell type.
	/// </summary>
	private void RegisterFunctionTypes32()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 32");
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallOutroViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallOutroViewModel, string>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallOutroViewModel>();
        // WaterfallV2MenuScreenViewModel gets the same six function types plus an action as
        // WaterfallMainScreenViewModel in RegisterFunctionTypes31. The two lists are separate
        // lines, so adding a pair to one does not add it to the other.
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MenuScreenViewModel, Game.Waterfall.LTAMilestoneStates>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MenuScreenViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MenuScreenViewModel, int>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MenuScreenViewModel, long>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MenuScreenViewModel, float>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MenuScreenViewModel, string>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallV2MenuScreenViewModel>();
        // The grid type is paired only with List<ProtoWaterfallMiniGame> and gets no action call.
        // The card type below has scalar pairs and an action instead.
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MinigameCardGridViewModel, List<ProtoWaterfallMiniGame>>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MinigameCardViewModel, bool>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MinigameCardViewModel, int>();
        DelegateSupport.RegisterFunctionType<Game.Waterfall.WaterfallV2MinigameCardViewModel, long>();
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallV2MinigameCardViewModel>();
        // WaterfallV2MinigameGridControllerViewModel has only an action registration and no
        // function pairs anywhere in this file.
        DelegateSupport.RegisterActionType<Game.Waterfall.WaterfallV2MinigameGridControllerViewModel>();
        DelegateSupport.RegisterFunctionType<GameOfChanceCreditCellViewModel, bool>();
        DelegateSupport.RegisterFunctionType<GameOfChanceCreditCellViewModel, int>();
        DelegateSupport.RegisterFunctionType<GameOfChanceCreditCellViewModel, string>();
        DelegateSupport.RegisterActionType<GameOfChanceCreditCellViewModel>();
        this.RegisterFunctionTypes33();
	}

	/// <summary>
	/// Fifth link. It covers the GameOfChance dialog, game slot, redeem dialog and reward types,
	/// and begins the slot machine type.
	/// </summary>
	private void RegisterFunctionTypes33()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 33");
        // The dialog pairs with ProtoGameOfChance[], while the game slot type below pairs with a
        // single ProtoGameOfChance. Array and element are separate registrations.
        DelegateSupport.RegisterFunctionType<GameOfChanceDialogViewModel, ProtoGameOfChance[]>();
        DelegateSupport.RegisterFunctionType<GameOfChanceDialogViewModel, bool>();
        DelegateSupport.RegisterFunctionType<GameOfChanceDialogViewModel, int>();
        DelegateSupport.RegisterFunctionType<GameOfChanceDialogViewModel, string>();
        DelegateSupport.RegisterFunctionType<GameOfChanceGameSlotViewModel, ProtoGameOfChance>();
        DelegateSupport.RegisterFunctionType<GameOfChanceGameSlotViewModel, bool>();
        DelegateSupport.RegisterFunctionType<GameOfChanceGameSlotViewModel, int>();
        DelegateSupport.RegisterFunctionType<GameOfChanceGameSlotViewModel, long>();
        DelegateSupport.RegisterFunctionType<GameOfChanceGameSlotViewModel, string>();
        DelegateSupport.RegisterActionType<GameOfChanceGameSlotViewModel>();
        // The second type is an array of the dotted type
        // ProtoGameOfChanceGlobalSettings.CreditPackage. The redeem dialog otherwise has only an
        // int pair and no action call.
        DelegateSupport.RegisterFunctionType<GameOfChanceRedeemDialogViewModel, ProtoGameOfChanceGlobalSettings.CreditPackage[]>();
        DelegateSupport.RegisterFunctionType<GameOfChanceRedeemDialogViewModel, int>();
        // GameOfChanceModel.GameState is paired with both the reward view model here and the slot
        // machine view model further down.
        DelegateSupport.RegisterFunctionType<GameOfChanceRewardViewModel, GameOfChanceModel.GameState>();
        DelegateSupport.RegisterFunctionType<GameOfChanceRewardViewModel, bool>();
        DelegateSupport.RegisterFunctionType<GameOfChanceRewardViewModel, int>();
        DelegateSupport.RegisterFunctionType<GameOfChanceRewardViewModel, string>();
        DelegateSupport.RegisterActionType<GameOfChanceRewardViewModel>();
        // The slot machine view model's list continues into RegisterFunctionTypes34 with bool,
        // int, string and its action call.
        DelegateSupport.RegisterFunctionType<GameOfChanceSlotMachineViewModel, GameOfChanceModel>();
        DelegateSupport.RegisterFunctionType<GameOfChanceSlotMachineViewModel, GameOfChanceModel.GameState>();
        DelegateSupport.RegisterFunctionType<GameOfChanceSlotMachineViewModel, GameOfChanceModel.Reward[]>();
        this.RegisterFunctionTypes34();
	}

	/// <summary>
	/// Sixth link. It finishes the slot machine type and covers the crop stage type and the generic
	/// locked panel types.
	/// </summary>
	private void RegisterFunctionTypes34()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 34");
        DelegateSupport.RegisterFunctionType<GameOfChanceSlotMachineViewModel, bool>();
        DelegateSupport.RegisterFunctionType<GameOfChanceSlotMachineViewModel, int>();
        DelegateSupport.RegisterFunctionType<GameOfChanceSlotMachineViewModel, string>();
        DelegateSupport.RegisterActionType<GameOfChanceSlotMachineViewModel>();
        // GemSpendConfirmMOTD has an action registration only.
        DelegateSupport.RegisterActionType<GemSpendConfirmMOTD>();
        DelegateSupport.RegisterFunctionType<GenericCropStage, FastFinishParams>();
        DelegateSupport.RegisterFunctionType<GenericCropStage, GenericCropState>();
        DelegateSupport.RegisterFunctionType<GenericCropStage, bool>();
        // Dictionary<string, int> is one closed generic type argument. A dictionary with other key
        // or value types would need its own line.
        DelegateSupport.RegisterFunctionType<GenericCropStage, Dictionary<string, int>>();
        DelegateSupport.RegisterFunctionType<GenericCropStage, int>();
        DelegateSupport.RegisterFunctionType<GenericCropStage, string>();
        DelegateSupport.RegisterActionType<GenericCropStage>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanel, bool>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanel, int>();
        DelegateSupport.RegisterActionType<GenericLockedPanel>();
        // GenericLockedPanelComingSoon pairs only with string, while the critter habitat panel
        // below has four pairs, with its action call at the start of the next method.
        DelegateSupport.RegisterFunctionType<GenericLockedPanelComingSoon, string>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanelCritterHabitat, bool>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanelCritterHabitat, int>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanelCritterHabitat, string>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanelCritterHabitat, string[]>();
        this.RegisterFunctionTypes35();
	}

	/// <summary>
	/// Seventh link. It covers the point-of-interest locked panel, the MOTD cell and view model
	/// types, and the guild member excursion cell.
	/// </summary>
	private void RegisterFunctionTypes35()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 35");
        DelegateSupport.RegisterActionType<GenericLockedPanelCritterHabitat>();
        // Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken is written out in full. The same
        // type is paired again with the invite dialog view models in RegisterFunctionTypes37.
        DelegateSupport.RegisterFunctionType<GenericLockedPanelPOI, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanelPOI, bool>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanelPOI, int>();
        DelegateSupport.RegisterFunctionType<GenericLockedPanelPOI, string>();
        DelegateSupport.RegisterActionType<GenericLockedPanelPOI>();
        DelegateSupport.RegisterFunctionType<GenericMOTDItemCellViewModel, string>();
        // MotdMainDialog and ProtoMotd pairs also appear for FlashSaleMOTD,
        // FreeGiftWithPurchasePanel and LeaderboardEventV2_PreMarketingEventMOTD. Each type is
        // listed separately.
        DelegateSupport.RegisterFunctionType<GenericMOTDViewModel, MotdMainDialog>();
        DelegateSupport.RegisterFunctionType<GenericMOTDViewModel, ProtoMotd>();
        DelegateSupport.RegisterFunctionType<GenericMOTDViewModel, float>();
        DelegateSupport.RegisterFunctionType<GenericMOTDViewModel, string>();
        DelegateSupport.RegisterFunctionType<GenericMOTDViewModel, string[]>();
        DelegateSupport.RegisterActionType<GenericMOTDViewModel>();
        // The excursion cell has the longest list in this method: two model types, a
        // List<CruiseShipOrderModel>, three scalar types and an action.
        DelegateSupport.RegisterFunctionType<GuildMemberExcursionCellViewModel, CruiseShipActiveMemberModel>();
        DelegateSupport.RegisterFunctionType<GuildMemberExcursionCellViewModel, Friend>();
        DelegateSupport.RegisterFunctionType<GuildMemberExcursionCellViewModel, bool>();
        DelegateSupport.RegisterFunctionType<GuildMemberExcursionCellViewModel, List<CruiseShipOrderModel>>();
        DelegateSupport.RegisterFunctionType<GuildMemberExcursionCellViewModel, int>();
        DelegateSupport.RegisterFunctionType<GuildMemberExcursionCellViewModel, string>();
        DelegateSupport.RegisterActionType<GuildMemberExcursionCellViewModel>();
        this.RegisterFunctionTypes36();
	}

	/// <summary>
	/// Eighth link. It covers the harvestable deco types and the hirable forager dialog and its
	/// option slot types.
	/// </summary>
	private void RegisterFunctionTypes36()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 36");
        DelegateSupport.RegisterActionType<HarvestableDecoExpiredDialogViewModel>();
        DelegateSupport.RegisterFunctionType<HarvestableDecoStage, ProtoMillRecipe>();
        DelegateSupport.RegisterFunctionType<HarvestableDecoStage, bool>();
        DelegateSupport.RegisterActionType<HarvestableDecoStage>();
        // The dialog pairs with three option array types. The matching slot types below pair with
        // single options or state types, for example HirableForagerSearchOption on the last line
        // of this method.
        DelegateSupport.RegisterFunctionType<HirableForagerDialog, HirableForager>();
        DelegateSupport.RegisterFunctionType<HirableForagerDialog, HirableForagerGatherOption[]>();
        DelegateSupport.RegisterFunctionType<HirableForagerDialog, HirableForagerHireOption[]>();
        DelegateSupport.RegisterFunctionType<HirableForagerDialog, HirableForagerSearchOption[]>();
        DelegateSupport.RegisterFunctionType<HirableForagerDialog, HirableForagerState>();
        DelegateSupport.RegisterFunctionType<HirableForagerDialog, bool>();
        DelegateSupport.RegisterFunctionType<HirableForagerDialog, float>();
        DelegateSupport.RegisterFunctionType<HirableForagerDialog, string>();
        DelegateSupport.RegisterActionType<HirableForagerDialog>();
        DelegateSupport.RegisterFunctionType<HirableForagerGatherOptionSlot, int>();
        DelegateSupport.RegisterFunctionType<HirableForagerGatherOptionSlot, string>();
        DelegateSupport.RegisterActionType<HirableForagerGatherOptionSlot>();
        DelegateSupport.RegisterFunctionType<HirableForagerHireOptionSlot, HirableForagerHireOptionState>();
        DelegateSupport.RegisterFunctionType<HirableForagerHireOptionSlot, int>();
        DelegateSupport.RegisterActionType<HirableForagerHireOptionSlot>();
        // This is the first of HirableForagerSearchOptionSlot's pairs. The rest and its action
        // call open RegisterFunctionTypes37.
        DelegateSupport.RegisterFunctionType<HirableForagerSearchOptionSlot, HirableForagerSearchOption>();
        this.RegisterFunctionTypes37();
	}

	/// <summary>
	/// Ninth link. It finishes the search option slot and covers the forager view model, the HUD
	/// event board button, the purchase thank-you dialog and most of the invite dialogs.
	/// </summary>
	private void RegisterFunctionTypes37()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 37");
        DelegateSupport.RegisterFunctionType<HirableForagerSearchOptionSlot, bool>();
        DelegateSupport.RegisterFunctionType<HirableForagerSearchOptionSlot, int>();
        DelegateSupport.RegisterFunctionType<HirableForagerSearchOptionSlot, string>();
        DelegateSupport.RegisterActionType<HirableForagerSearchOptionSlot>();
        DelegateSupport.RegisterFunctionType<HirableForagerViewModel, HirableForagerState>();
        DelegateSupport.RegisterFunctionType<HirableForagerViewModel, bool>();
        DelegateSupport.RegisterFunctionType<HirableForagerViewModel, long>();
        DelegateSupport.RegisterActionType<HirableForagerViewModel>();
        DelegateSupport.RegisterFunctionType<HudEventBoardButton, bool>();
        DelegateSupport.RegisterFunctionType<HudEventBoardButton, float>();
        DelegateSupport.RegisterActionType<HudEventBoardButton>();
        // InAppPurchaseThankYouDialog has a single string pair and no action call.
        DelegateSupport.RegisterFunctionType<InAppPurchaseThankYouDialog, string>();
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteFriendsDialogViewModel, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteFriendsDialogViewModel, int>();
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteFriendsDialogViewModel, string>();
        DelegateSupport.RegisterActionType<Invitesv2_InviteFriendsDialogViewModel>();
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteInfoDialogViewModel, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteInfoDialogViewModel, int>();
        // Invitesv2_InviteThanksDialogViewModel continues in RegisterFunctionTypes38 with int,
        // string and its action call.
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteThanksDialogViewModel, Friend>();
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteThanksDialogViewModel, Legacy.Wellezo.Dravalin.ZLocalization.ILocalizerToken>();
        this.RegisterFunctionTypes38();
    }

	/// <summary>
	/// Tenth link. It covers the item cell types, the cleanup view model, the join-coop view model,
	/// the label view model and the first land expansion pair.
	/// </summary>
	private void RegisterFunctionTypes38()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 38");
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteThanksDialogViewModel, int>();
        DelegateSupport.RegisterFunctionType<Invitesv2_InviteThanksDialogViewModel, string>();
        DelegateSupport.RegisterActionType<Invitesv2_InviteThanksDialogViewModel>();
        // ItemAmountCellViewModel and ItemRewardCellViewModel each get bool, int and string with
        // no action call. ItemsCleanedUpViewModel below gets the same three plus an action.
        DelegateSupport.RegisterFunctionType<ItemAmountCellViewModel, bool>();
        DelegateSupport.RegisterFunctionType<ItemAmountCellViewModel, int>();
        DelegateSupport.RegisterFunctionType<ItemAmountCellViewModel, string>();
        DelegateSupport.RegisterFunctionType<ItemRewardCellViewModel, bool>();
        DelegateSupport.RegisterFunctionType<ItemRewardCellViewModel, int>();
        DelegateSupport.RegisterFunctionType<ItemRewardCellViewModel, string>();
        DelegateSupport.RegisterFunctionType<ItemsCleanedUpViewModel, bool>();
        DelegateSupport.RegisterFunctionType<ItemsCleanedUpViewModel, int>();
        DelegateSupport.RegisterFunctionType<ItemsCleanedUpViewModel, string>();
        DelegateSupport.RegisterActionType<ItemsCleanedUpViewModel>();
        DelegateSupport.RegisterFunctionType<JoinSelectedCoopViewModel, int>();
        DelegateSupport.RegisterFunctionType<JoinSelectedCoopViewModel, long>();
        DelegateSupport.RegisterFunctionType<JoinSelectedCoopViewModel, string>();
        DelegateSupport.RegisterActionType<JoinSelectedCoopViewModel>();
        DelegateSupport.RegisterFunctionType<LabelViewModel, int>();
        DelegateSupport.RegisterFunctionType<LabelViewModel, string>();
        // LandExpansionDialog's remaining pairs and action call are the first lines of
        // RegisterFunctionTypes39.
        DelegateSupport.RegisterFunctionType<LandExpansionDialog, bool>();
        this.RegisterFunctionTypes39();
	}

	/// <summary>
	/// Eleventh link. It covers the land expansion cell, the leaderboard prize slot, and the
	/// building and HUD leaderboard view models.
	/// </summary>
	private void RegisterFunctionTypes39()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 39");
        DelegateSupport.RegisterFunctionType<LandExpansionDialog, int>();
        DelegateSupport.RegisterFunctionType<LandExpansionDialog, string>();
        DelegateSupport.RegisterActionType<LandExpansionDialog>();
        DelegateSupport.RegisterFunctionType<LandExpansionDialogCell, bool>();
        DelegateSupport.RegisterFunctionType<LandExpansionDialogCell, int>();
        DelegateSupport.RegisterFunctionType<LandExpansionDialogCell, string>();
        // LeaderboardEventV2Manager.EventContext is also paired with
        // LeaderboardEventV2_RewardSlotViewModel in RegisterFunctionTypes42.
        DelegateSupport.RegisterFunctionType<LeaderBoard_prizeSlot, LeaderboardEventV2Manager.EventContext>();
        DelegateSupport.RegisterFunctionType<LeaderBoard_prizeSlot, bool>();
        DelegateSupport.RegisterFunctionType<LeaderBoard_prizeSlot, int>();
        DelegateSupport.RegisterFunctionType<LeaderBoard_prizeSlot, string>();
        DelegateSupport.RegisterActionType<LeaderBoard_prizeSlot>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_BuildingViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_BuildingViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_BuildingViewModel>();
        // The HUD view model pairs with LeaderboardEventV2_HUDViewModel.HudState and four scalar
        // types but gets no action registration in this file.
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_HUDViewModel, LeaderboardEventV2_HUDViewModel.HudState>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_HUDViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_HUDViewModel, int>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_HUDViewModel, long>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_HUDViewModel, string>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_InfoTabViewModel, bool>();
        this.RegisterFunctionTypes40();
	}

	/// <summary>
	/// Twelfth link. It covers the leaderboard info tab, intro MOTD, leaderboard cell and
	/// leaderboard tab view models, and begins the offer slot.
	/// </summary>
	private void RegisterFunctionTypes40()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 40");
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_InfoTabViewModel, long>();
        // long[] is registered in addition to long for the info tab. The reward tab in
        // RegisterFunctionTypes42 has the same two.
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_InfoTabViewModel, long[]>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_InfoTabViewModel>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_IntroMOTDViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_IntroMOTDViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_IntroMOTDViewModel>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardCellViewModel, Friend>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardCellViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardCellViewModel, int>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardCellViewModel, long>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardCellViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_LeaderboardCellViewModel>();
        // IEventTypeV2Context is also paired with LeaderboardEventV2_OrderTabViewModel in the next
        // method.
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardTabViewModel, IEventTypeV2Context>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardTabViewModel, Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData[]>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardTabViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardTabViewModel, int>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardTabViewModel, long>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_LeaderboardTabViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_LeaderboardTabViewModel>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OfferSlotViewModel, bool>();
        this.RegisterFunctionTypes41();
	}

	/// <summary>
	/// Thirteenth link. It finishes the offer slot and covers the order tab, the pre-marketing MOTD
	/// and the reward cell tab types.
	/// </summary>
	private void RegisterFunctionTypes41()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 41");
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OfferSlotViewModel, int>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OfferSlotViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_OfferSlotViewModel>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OrderTabViewModel, IEventTypeV2Context>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OrderTabViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OrderTabViewModel, int>();
        // The order tab has both int and int[] pairs, alongside long, float and string, which
        // makes seven function pairs plus an action.
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OrderTabViewModel, int[]>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OrderTabViewModel, long>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OrderTabViewModel, float>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_OrderTabViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_OrderTabViewModel>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_PreMarketingEventMOTD, MotdMainDialog>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_PreMarketingEventMOTD, ProtoMotd>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_PreMarketingEventMOTD, long>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_PreMarketingEventMOTD>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardCellTabViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardCellTabViewModel, int>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardCellTabViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_RewardCellTabViewModel>();
        // LeaderboardEventV2_RewardCellViewModel is a different type from the reward cell tab view
        // model above and pairs only with string.
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardCellViewModel, string>();
        this.RegisterFunctionTypes42();
	}

	/// <summary>
	/// Fourteenth and last link in this file. It covers the leaderboard reward dialog, reward slot
	/// and reward tab view models, then passes control on.
	/// </summary>
	private void RegisterFunctionTypes42()
	{

        CrittercismAndroid.LeaveBreadcrumb("Start of function 42");
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardDialogViewModel, bool>();
        // The second type is an array of KeyValuePair<string, int>, which is a separate type
        // argument from the string[] pair two lines below.
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardDialogViewModel, KeyValuePair<string, int>[]>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardDialogViewModel, int>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardDialogViewModel, string>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardDialogViewModel, string[]>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_RewardDialogViewModel>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardSlotViewModel, LeaderboardEventV2Manager.EventContext>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardSlotViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardSlotViewModel, int>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardSlotViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_RewardSlotViewModel>();
        // The reward tab has the most pairs here: LeaderboardStage, ProtoLeaderboardRewardTier[],
        // five scalar types and long[].
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardTabViewModel, LeaderboardStage>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardTabViewModel, ProtoLeaderboardRewardTier[]>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardTabViewModel, bool>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardTabViewModel, int>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardTabViewModel, long>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardTabViewModel, long[]>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardTabViewModel, float>();
        DelegateSupport.RegisterFunctionType<LeaderboardEventV2_RewardTabViewModel, string>();
        DelegateSupport.RegisterActionType<LeaderboardEventV2_RewardTabViewModel>();
        // This is the only way control leaves this file's chain. It runs only if every
        // registration from RegisterFunctionTypes29 onward returned without throwing.
        this.RegisterFunctionTypes43();
	}
}
