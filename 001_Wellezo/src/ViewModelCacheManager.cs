/*
 * Sets up a scene component that, on Awake, records itself as the shared instance only when it is
 * exactly this type, and then runs a long chain of DelegateSupport registrations. Each
 * registration is one generic call naming a class and, for function registrations, a second type
 * argument. The registrations are split into numbered methods. Each method leaves a
 * CrittercismAndroid breadcrumb and ends by calling the next, so one call to RegisterFunctionTypes
 * runs the whole chain in a fixed order. Start, which Unity calls after Awake, hands
 * BuildMethodInfoCache to a new thread. Callers that need reflection data for a ViewModelBase use
 * GetFunctionInfo and GetPropertyInfo, which both pass straight through to the methodCache field.
 */
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;

public partial class ViewModelCacheManager : MonoBehaviour {
	/// <summary>
	/// Built by the field initializer when the component is created, so it already exists when
	/// Awake, Start or either lookup method runs. Both public lookups read this single instance,
	/// and the manager never replaces it in the code here.
	/// </summary>
	private ViewModelMethodCache methodCache = new ViewModelMethodCache();
	private Action _cachingCompleteCallback;
	
	/// <summary>
	/// Unity calls Awake before Start on the same component, so the shared instance is set and
	/// every registration in the chain has run before Start launches the worker thread.
	/// </summary>
	private void Awake() {
		// Compares the exact runtime type rather than using "is", so a subclass does not take over
		// Instance. For example, if SubManager derives from this class, GetType() returns
		// SubManager, the test fails and Instance keeps its old value, but the registration chain
		// below still runs.
		if (GetType() == typeof(ViewModelCacheManager)) {
			Instance = this;
		}
		// Runs on the main thread and is synchronous: every link of the chain has returned before
		// Awake returns, unless a registration throws partway through.
		RegisterFunctionTypes();
	}
	
	/// <summary>
	/// Moves BuildMethodInfoCache off Unity's main thread, so a slow build does not stall the first
	/// frames.
	/// </summary>
	private void Start() {
		// The method group converts to a ThreadStart delegate. A Thread created this way has
		// IsBackground left at false, so it is a foreground thread and can keep the process
		// running until BuildMethodInfoCache returns.
		Thread thread = new Thread(BuildMethodInfoCache);
		// Start returns at once without waiting on the thread, and no reference to the Thread
		// object is kept in a field, so nothing here can later join or check it.
		thread.Start();
	}
	
	/// <summary>
	/// Forwards the caller and name unchanged. The result, including what comes back for an unknown
	/// name or a null caller, is decided entirely by ViewModelMethodCache.GetFunctionInfo.
	/// </summary>
	public MethodInfo GetFunctionInfo(ViewModelBase caller, string functionName) {
		return methodCache.GetFunctionInfo(caller, functionName);
	}

	/// <summary>
	/// Returns a MethodInfo, not a PropertyInfo, for the named property. As with GetFunctionInfo,
	/// every case is left to the cache object.
	/// </summary>
	public MethodInfo GetPropertyInfo(ViewModelBase caller, string propertyName) {
		return methodCache.GetPropertyInfo(caller, propertyName);
	}

	/// <summary>
	/// Head of the registration chain. It registers its own group of classes and then calls
	/// RegisterFunctionTypes1, and each numbered method does the same with the next number. The
	/// stack therefore grows by one frame per link, and nothing after any link's last call runs
	/// until the whole rest of the chain has finished.
	/// </summary>
	private void RegisterFunctionTypes() {
		// The breadcrumb text carries the number of the current link, with 0 standing for this
		// unsuffixed head. If a registration throws, the last breadcrumb left names the method
		// that was running.
		CrittercismAndroid.LeaveBreadcrumb("Start of function 0");
		// An action registration takes only the class as a type argument. A function registration
		// such as the next line takes the class and a second type, so one class can appear in
		// several function registrations, once for each second type.
		DelegateSupport.RegisterActionType<AddFriendsMOTD>();
		DelegateSupport.RegisterFunctionType<AnimalXPBoostGameboardProp, bool>();
		DelegateSupport.RegisterActionType<AnimalXPBoostGameboardProp>();
		DelegateSupport.RegisterFunctionType<AnimalXPBoostHUD_ViewModel, bool>();
		DelegateSupport.RegisterActionType<AnimalXPBoostHUD_ViewModel>();
		DelegateSupport.RegisterFunctionType<AnimalXPBoostMOTDViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<AnimalXPBoostMOTDViewModel, ProtoMotd>();
		DelegateSupport.RegisterActionType<AnimalXPBoostMOTDViewModel>();
		DelegateSupport.RegisterFunctionType<AnimalXPBoostViewModel, bool>();
		DelegateSupport.RegisterFunctionType<AnimalXPBoostViewModel, int>();
		DelegateSupport.RegisterFunctionType<AnimalXPBoostViewModel, string>();
		DelegateSupport.RegisterActionType<AnimalXPBoostViewModel>();
		// Second type arguments can be nested types of other classes, written with their outer
		// class as in CustomAvatar.AVATARSTATE.
		DelegateSupport.RegisterFunctionType<AvatarCardViewModel, CustomAvatar.AVATARSTATE>();
		DelegateSupport.RegisterFunctionType<AvatarCardViewModel, Friend>();
		DelegateSupport.RegisterFunctionType<AvatarCardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<AvatarCardViewModel, int>();
		DelegateSupport.RegisterFunctionType<AvatarCardViewModel, string>();
		DelegateSupport.RegisterActionType<AvatarCardViewModel>();
		// A class's registrations can straddle two links. The string[] function registration for
		// AvatarCustomizationViewModel is here, and its action registration is the first call in
		// RegisterFunctionTypes1.
		DelegateSupport.RegisterFunctionType<AvatarCustomizationViewModel, string[]>();
		// Last statement of the head, so the breadcrumb for link 1 is only left after every call
		// above has returned.
		RegisterFunctionTypes1();
	}

	/// <summary>
	/// Second link. Like every link, it opens with its breadcrumb and then makes about twenty
	/// registrations, mostly grouped by class with the classes in name order.
	/// </summary>
	private void RegisterFunctionTypes1() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 1");
		DelegateSupport.RegisterActionType<AvatarCustomizationViewModel>();
		DelegateSupport.RegisterFunctionType<AvatarMOTDViewModel, Friend>();
		DelegateSupport.RegisterFunctionType<AvatarMOTDViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<AvatarMOTDViewModel, ProtoMotd>();
		DelegateSupport.RegisterFunctionType<AvatarMOTDViewModel, int>();
		DelegateSupport.RegisterFunctionType<AvatarMOTDViewModel, string>();
		DelegateSupport.RegisterActionType<AvatarMOTDViewModel>();
		DelegateSupport.RegisterFunctionType<BarnPurchaseViewModel, bool>();
		DelegateSupport.RegisterFunctionType<BarnPurchaseViewModel, string>();
		DelegateSupport.RegisterFunctionType<BeachClubBaseChatTile, AllianceChatMessage>();
		DelegateSupport.RegisterFunctionType<BeachClubBaseChatTile, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubBaseChatTile, string>();
		DelegateSupport.RegisterActionType<BeachClubBaseContents>();
		DelegateSupport.RegisterFunctionType<BeachClubChatContents, Friend>();
		DelegateSupport.RegisterFunctionType<BeachClubChatContents, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubChatContents, string>();
		DelegateSupport.RegisterActionType<BeachClubChatContents>();
		DelegateSupport.RegisterActionType<BeachClubChatInputDialogUnity>();
		DelegateSupport.RegisterFunctionType<BeachClubChatJoin, string>();
		DelegateSupport.RegisterActionType<BeachClubChatJoin>();
		// Continues the chain. Adding a registration anywhere in a link does not change the order
		// in which the links run.
		RegisterFunctionTypes2();
	}

	/// <summary>
	/// Third link: the rest of the BeachClub chat, create, dialog, featured, help and info
	/// registrations.
	/// </summary>
	private void RegisterFunctionTypes2() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 2");
		DelegateSupport.RegisterFunctionType<BeachClubChatTile, Friend>();
		DelegateSupport.RegisterFunctionType<BeachClubChatTile, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubChatTile, string>();
		DelegateSupport.RegisterActionType<BeachClubChatTile>();
		DelegateSupport.RegisterFunctionType<BeachClubCreateContents, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubCreateContents, string>();
		DelegateSupport.RegisterActionType<BeachClubCreateContents>();
		DelegateSupport.RegisterFunctionType<BeachClubDialog, AllianceInfo>();
		DelegateSupport.RegisterFunctionType<BeachClubDialog, BeachClubDialog.ViewState>();
		DelegateSupport.RegisterFunctionType<BeachClubDialog, bool>();
		DelegateSupport.RegisterActionType<BeachClubDialog>();
		DelegateSupport.RegisterFunctionType<BeachClubFeaturedContents, AllianceInfo[]>();
		DelegateSupport.RegisterFunctionType<BeachClubFeaturedContents, BeachClubFeaturedContents.ViewState>();
		DelegateSupport.RegisterActionType<BeachClubFeaturedContents>();
		DelegateSupport.RegisterFunctionType<BeachClubHelpChatTile, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubHelpChatTile, string>();
		DelegateSupport.RegisterActionType<BeachClubHelpChatTile>();
		DelegateSupport.RegisterFunctionType<BeachClubInfoCell, AllianceInfo>();
		DelegateSupport.RegisterFunctionType<BeachClubInfoCell, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubInfoCell, string>();
		// BeachClubInfoCell's action registration is deferred to the first line of the next link,
		// another class that straddles two methods.
		RegisterFunctionTypes3();
	}

	/// <summary>
	/// Fourth link, covering BeachClubInfoCell through the first BeachClubSelectFlagCell
	/// registration.
	/// </summary>
	private void RegisterFunctionTypes3() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 3");
		DelegateSupport.RegisterActionType<BeachClubInfoCell>();
		DelegateSupport.RegisterFunctionType<BeachClubInfoContents, AllianceInfo>();
		DelegateSupport.RegisterFunctionType<BeachClubInfoContents, BeachClubInfoContents.ViewState>();
		DelegateSupport.RegisterFunctionType<BeachClubInfoContents, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubInfoContents, string>();
		DelegateSupport.RegisterActionType<BeachClubInfoContents>();
		DelegateSupport.RegisterFunctionType<BeachClubJoinContents, AllianceInfo[]>();
		DelegateSupport.RegisterFunctionType<BeachClubJoinContents, BeachClubJoinContents.ViewState>();
		DelegateSupport.RegisterFunctionType<BeachClubJoinContents, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubJoinContents, string>();
		DelegateSupport.RegisterActionType<BeachClubJoinContents>();
		DelegateSupport.RegisterFunctionType<BeachClubMemberInfoCell, Friend>();
		DelegateSupport.RegisterFunctionType<BeachClubMemberInfoCell, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubMemberInfoCell, int>();
		DelegateSupport.RegisterFunctionType<BeachClubMemberInfoCell, string>();
		DelegateSupport.RegisterActionType<BeachClubMemberInfoCell>();
		DelegateSupport.RegisterFunctionType<BeachClubSearchFiltersDialog, bool>();
		DelegateSupport.RegisterFunctionType<BeachClubSearchFiltersDialog, string>();
		DelegateSupport.RegisterActionType<BeachClubSearchFiltersDialog>();
		// BeachClubSelectFlagCell is split again: its bool registration ends this link and its
		// string and action registrations open RegisterFunctionTypes4.
		DelegateSupport.RegisterFunctionType<BeachClubSelectFlagCell, bool>();
		RegisterFunctionTypes4();
	}

	/// <summary>
	/// Fifth link: the flag selection, system chat tile and Bingo registrations.
	/// </summary>
	private void RegisterFunctionTypes4() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 4");
		DelegateSupport.RegisterFunctionType<BeachClubSelectFlagCell, string>();
		DelegateSupport.RegisterActionType<BeachClubSelectFlagCell>();
		// int and int[] are different second type arguments, so BeachClubSelectFlagDialog gets two
		// separate function registrations for them.
		DelegateSupport.RegisterFunctionType<BeachClubSelectFlagDialog, int>();
		DelegateSupport.RegisterFunctionType<BeachClubSelectFlagDialog, int[]>();
		DelegateSupport.RegisterActionType<BeachClubSelectFlagDialog>();
		DelegateSupport.RegisterFunctionType<BeachClubSystemChatTile, string>();
		DelegateSupport.RegisterFunctionType<Bingo_RewardCellViewModel, string>();
		// The second type argument need not belong to the class being registered. Here
		// BingoPrizeSlot is paired with a type nested in Connect4EventV2Manager.
		DelegateSupport.RegisterFunctionType<BingoPrizeSlot, Connect4EventV2Manager.EventContext>();
		DelegateSupport.RegisterFunctionType<BingoPrizeSlot, bool>();
		DelegateSupport.RegisterFunctionType<BingoPrizeSlot, int>();
		DelegateSupport.RegisterFunctionType<BingoPrizeSlot, string>();
		DelegateSupport.RegisterActionType<BingoPrizeSlot>();
		// BingoProgressionViewModel gets seven function registrations, from IEventTypeV2Context
		// through string, and one action registration. Each primitive return type it uses is
		// listed on its own line.
		DelegateSupport.RegisterFunctionType<BingoProgressionViewModel, IEventTypeV2Context>();
		DelegateSupport.RegisterFunctionType<BingoProgressionViewModel, bool>();
		DelegateSupport.RegisterFunctionType<BingoProgressionViewModel, int>();
		DelegateSupport.RegisterFunctionType<BingoProgressionViewModel, int[]>();
		DelegateSupport.RegisterFunctionType<BingoProgressionViewModel, long>();
		DelegateSupport.RegisterFunctionType<BingoProgressionViewModel, float>();
		DelegateSupport.RegisterFunctionType<BingoProgressionViewModel, string>();
		DelegateSupport.RegisterActionType<BingoProgressionViewModel>();
		RegisterFunctionTypes5();
	}

	/// <summary>
	/// Sixth link: BingoScrollViewModel and the BoostCollection and Boost MOTD classes.
	/// </summary>
	private void RegisterFunctionTypes5() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 5");
		DelegateSupport.RegisterFunctionType<BingoScrollViewModel, Connect4EventV2Manager.EventContext>();
		DelegateSupport.RegisterFunctionType<BingoScrollViewModel, bool>();
		DelegateSupport.RegisterFunctionType<BingoScrollViewModel, int>();
		DelegateSupport.RegisterFunctionType<BoostCollectionHudMotdViewModel, float>();
		DelegateSupport.RegisterActionType<BoostCollectionHudMotdViewModel>();
		DelegateSupport.RegisterFunctionType<BoostCollectionHUDViewModel, bool>();
		DelegateSupport.RegisterFunctionType<BoostCollectionHUDViewModel, float>();
		DelegateSupport.RegisterActionType<BoostCollectionHUDViewModel>();
		// The MOTD view models are each registered with the same two second types, MotdMainDialog
		// and ProtoMotd, plus an action registration. Compare the AnimalXPBoostMOTDViewModel and
		// AvatarMOTDViewModel groups earlier in the chain.
		DelegateSupport.RegisterFunctionType<BoostCollectionMOTDViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<BoostCollectionMOTDViewModel, ProtoMotd>();
		DelegateSupport.RegisterActionType<BoostCollectionMOTDViewModel>();
		DelegateSupport.RegisterFunctionType<BoostCollectionTabContents, bool>();
		DelegateSupport.RegisterFunctionType<BoostCollectionTabContents, int>();
		DelegateSupport.RegisterFunctionType<BoostCollectionTabContents, float>();
		DelegateSupport.RegisterActionType<BoostCollectionTabContents>();
		DelegateSupport.RegisterFunctionType<BoostMOTDViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<BoostMOTDViewModel, ProtoMotd>();
		DelegateSupport.RegisterActionType<BoostMOTDViewModel>();
		DelegateSupport.RegisterFunctionType<BoostRewardCardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<BoostRewardCardViewModel, float>();
		RegisterFunctionTypes6();
	}

	/// <summary>
	/// Seventh link, taking over mid-class: BoostRewardCardViewModel's function registrations close
	/// RegisterFunctionTypes5, and its action registration opens this one.
	/// </summary>
	private void RegisterFunctionTypes6() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 6");
		DelegateSupport.RegisterActionType<BoostRewardCardViewModel>();
		DelegateSupport.RegisterFunctionType<BoostRewardListViewModel, ProtoBoost[]>();
		DelegateSupport.RegisterFunctionType<BoostRewardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<BoostRewardViewModel, int>();
		DelegateSupport.RegisterFunctionType<BoostRewardViewModel, string>();
		DelegateSupport.RegisterFunctionType<BoostSlotViewModel, bool>();
		DelegateSupport.RegisterFunctionType<BoostSlotViewModel, int>();
		DelegateSupport.RegisterFunctionType<BoostSlotViewModel, string>();
		DelegateSupport.RegisterActionType<BoostSlotViewModel>();
		// BoostViewModel has the largest run in this link, seven function registrations plus one
		// action.
		DelegateSupport.RegisterFunctionType<BoostViewModel, Boost>();
		DelegateSupport.RegisterFunctionType<BoostViewModel, ProtoBoost[]>();
		DelegateSupport.RegisterFunctionType<BoostViewModel, bool>();
		DelegateSupport.RegisterFunctionType<BoostViewModel, int>();
		DelegateSupport.RegisterFunctionType<BoostViewModel, float>();
		DelegateSupport.RegisterFunctionType<BoostViewModel, string>();
		DelegateSupport.RegisterFunctionType<BoostViewModel, string[]>();
		DelegateSupport.RegisterActionType<BoostViewModel>();
		// BuyPageCard's registrations begin here and carry on into RegisterFunctionTypes7.
		DelegateSupport.RegisterFunctionType<BuyPageCard, BuyPageTab.PageType>();
		DelegateSupport.RegisterFunctionType<BuyPageCard, bool>();
		DelegateSupport.RegisterFunctionType<BuyPageCard, int>();
		RegisterFunctionTypes7();
	}

	/// <summary>
	/// Eighth link: the remaining BuyPageCard, BuyPage dialog and panel, and the first
	/// CatchTheMonkey registrations.
	/// </summary>
	private void RegisterFunctionTypes7() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 7");
		DelegateSupport.RegisterFunctionType<BuyPageCard, float>();
		DelegateSupport.RegisterFunctionType<BuyPageCard, string>();
		DelegateSupport.RegisterFunctionType<BuyPageCard, string[]>();
		DelegateSupport.RegisterActionType<BuyPageCard>();
		// The Color registration for BuyPageCard comes after its action registration, so the
		// grouping within a class does not follow a strict function-then-action pattern. Color
		// resolves through the UnityEngine using directive.
		DelegateSupport.RegisterFunctionType<BuyPageCard, Color>();
		DelegateSupport.RegisterFunctionType<BuyPageCardMOTD, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<BuyPageCardMOTD, ProtoMotd>();
		DelegateSupport.RegisterActionType<BuyPageCardMOTD>();
		DelegateSupport.RegisterFunctionType<BuyPageDialog, BuyPageTab.PageType>();
		DelegateSupport.RegisterFunctionType<BuyPageDialog, bool>();
		DelegateSupport.RegisterFunctionType<BuyPageDialog, string>();
		// BuyPagePanel receives only function registrations, ProtoInAppPurchase[] and bool, with
		// no action registration.
		DelegateSupport.RegisterFunctionType<BuyPagePanel, ProtoInAppPurchase[]>();
		DelegateSupport.RegisterFunctionType<BuyPagePanel, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBonusSidePanelViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBonusSidePanelViewModel, float>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyBonusSidePanelViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBonusViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBonusViewModel, int>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBonusViewModel, float>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyBonusViewModel>();
		RegisterFunctionTypes8();
	}

	/// <summary>
	/// Ninth link: CatchTheMonkey bottom panel, cool-down, end-of-round, event-end-reward and HUD
	/// view models.
	/// </summary>
	private void RegisterFunctionTypes8() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 8");
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBottomPanelViewModel, bool>();
		// IEnumerator is written with its full namespace because System.Collections is not
		// imported here; only System, System.Reflection, System.Threading and UnityEngine are.
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBottomPanelViewModel, System.Collections.IEnumerator>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBottomPanelViewModel, int>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyBottomPanelViewModel, string>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyBottomPanelViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyCoolDownDialogViewModel, int>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyCoolDownDialogViewModel, long>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyCoolDownDialogViewModel, string>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyCoolDownDialogViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyEndRoundViewModel, CatchTheMonkeyEndRoundViewModel.RoundResultType>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyEndRoundViewModel, bool>();
		// The generic Dictionary is fully qualified for the same reason, since
		// System.Collections.Generic has no using directive in this file.
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyEndRoundViewModel, System.Collections.Generic.Dictionary<string, int>>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyEndRoundViewModel, int>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyEndRoundViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyEventEndRewardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyEventEndRewardViewModel, System.Collections.Generic.Dictionary<string, int>>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyEventEndRewardViewModel, string>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyEventEndRewardViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyHudViewModel, Friend>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyHudViewModel, bool>();
		// CatchTheMonkeyHudViewModel is split: Friend and bool here, and int, long, string and its
		// action registration in the next link.
		RegisterFunctionTypes9();
	}

	/// <summary>
	/// Tenth link: the rest of the CatchTheMonkey HUD, main UI, MOTD, orderboard, profile picture
	/// and recipe card classes.
	/// </summary>
	private void RegisterFunctionTypes9() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 9");
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyHudViewModel, int>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyHudViewModel, long>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyHudViewModel, string>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyHudViewModel>();
		// CatchTheMonkeyMainUIViewModel appears with only an action registration.
		DelegateSupport.RegisterActionType<CatchTheMonkeyMainUIViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyMOTDViewModel, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyMOTDViewModel, ProtoMotd>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyMOTDViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyOrderboardViewModel, OrderModel[]>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyOrderboardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyOrderboardViewModel, int>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyOrderboardViewModel, long>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyOrderboardViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyProfilePicViewModel, Friend>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyProfilePicViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyProfilePicViewModel, string>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyProfilePicViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyRecipeCardViewModel, int>();
		// object[] is registered as its own second type argument, distinct from any typed array.
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyRecipeCardViewModel, object[]>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyRecipeCardViewModel>();
		RegisterFunctionTypes10();
	}

	/// <summary>
	/// Eleventh link: CatchTheMonkey recipe cell, round intro, top panel and base classes, then the
	/// first Connect4 registrations.
	/// </summary>
	private void RegisterFunctionTypes10() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 10");
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyRecipeCellViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyRecipeCellViewModel, int>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyRecipeCellViewModel, string>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyRecipeCellViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyRoundIntroViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyRoundIntroViewModel, int>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyRoundIntroViewModel, string>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyRoundIntroViewModel>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyTopPanelViewModel, int>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyTopPanelViewModel, long>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyTopPanelViewModel>();
		// CatchTheMonkeyViewModelBase is registered on its own, separately from the classes listed
		// around it. Each of these classes is named explicitly in its own calls.
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyViewModelBase, bool>();
		DelegateSupport.RegisterFunctionType<CatchTheMonkeyViewModelBase, string>();
		DelegateSupport.RegisterActionType<CatchTheMonkeyViewModelBase>();
		DelegateSupport.RegisterFunctionType<Connect4ChestCollectViewModel, bool>();
		DelegateSupport.RegisterFunctionType<Connect4ChestCollectViewModel, int>();
		DelegateSupport.RegisterActionType<Connect4ChestCollectViewModel>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_OrderBoardViewModel, Connect4EventV2Manager.EventContext>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_OrderBoardViewModel, long>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_OrderBoardViewModel, string>();
		RegisterFunctionTypes11();
	}

	/// <summary>
	/// Twelfth link: the Connect4EventV2 GEM reward, HUD and order board classes.
	/// </summary>
	private void RegisterFunctionTypes11() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 11");
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_RewardPhaseViewModel, bool>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_RewardPhaseViewModel, string>();
		// An array of Connect4EventV2Phase is a second type argument here, next to the interface
		// type IEventTypeV2Context on the following line.
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_RewardViewModel, Connect4EventV2Phase[]>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_RewardViewModel, IEventTypeV2Context>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_RewardViewModel, int[]>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_RewardViewModel, long>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_RewardViewModel, float>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_GEM_RewardViewModel, string>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_HUDViewModel, Connect4Offer[]>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_HUDViewModel, bool>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_HUDViewModel, int>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_HUDViewModel, long>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_HUDViewModel, float>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_HUDViewModel, string>();
		DelegateSupport.RegisterActionType<Connect4EventV2_HUDViewModel>();
		// Connect4EventV2_OrderBoardBuildingViewModel has a single string function registration
		// and nothing else.
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardBuildingViewModel, string>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardOfferViewModel, bool>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardOfferViewModel, int>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardOfferViewModel, string>();
		DelegateSupport.RegisterActionType<Connect4EventV2_OrderBoardOfferViewModel>();
		RegisterFunctionTypes12();
	}

	/// <summary>
	/// Thirteenth link: the Connect4EventV2 order board, reward, bingo points and sub-reward
	/// classes, and the start of ConsumablesMOTD.
	/// </summary>
	private void RegisterFunctionTypes12() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 12");
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardViewModel, Connect4EventV2Manager.EventContext>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardViewModel, Connect4Offer[]>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardViewModel, int>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardViewModel, float>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_OrderBoardViewModel, string>();
		DelegateSupport.RegisterActionType<Connect4EventV2_OrderBoardViewModel>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2_RewardViewModel, System.Collections.Generic.Dictionary<string, int>>();
		// KeyValuePair<string, int>[] and Dictionary<string, int> are two separate registrations
		// for the same class. The generic forms are written out in full because that namespace is
		// not imported.
		DelegateSupport.RegisterFunctionType<Connect4EventV2_RewardViewModel, System.Collections.Generic.KeyValuePair<string, int>[]>();
		DelegateSupport.RegisterActionType<Connect4EventV2_RewardViewModel>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2BingoPoints, int>();
		DelegateSupport.RegisterActionType<Connect4EventV2BingoPoints>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2SubRewardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2SubRewardViewModel, System.Collections.Generic.Dictionary<string, int>>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2SubRewardViewModel, System.Collections.Generic.KeyValuePair<string, int>[]>();
		DelegateSupport.RegisterFunctionType<Connect4EventV2SubRewardViewModel, string>();
		DelegateSupport.RegisterActionType<Connect4EventV2SubRewardViewModel>();
		DelegateSupport.RegisterFunctionType<ConsumablesMOTD, MotdMainDialog>();
		DelegateSupport.RegisterFunctionType<ConsumablesMOTD, ProtoMotd>();
		// ConsumablesMOTD begins here with MotdMainDialog, ProtoMotd and int[], and continues at
		// the top of the next link.
		DelegateSupport.RegisterFunctionType<ConsumablesMOTD, int[]>();
		RegisterFunctionTypes13();
	}

	/// <summary>
	/// Fourteenth link: the rest of ConsumablesMOTD, then the crafting dialog and queue slot
	/// classes and the first critter treat cells.
	/// </summary>
	private void RegisterFunctionTypes13() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 13");
		DelegateSupport.RegisterFunctionType<ConsumablesMOTD, string>();
		DelegateSupport.RegisterFunctionType<ConsumablesMOTD, string[]>();
		DelegateSupport.RegisterActionType<ConsumablesMOTD>();
		DelegateSupport.RegisterFunctionType<CraftingDialog, CraftingQueueSlotModel[]>();
		DelegateSupport.RegisterFunctionType<CraftingDialog, bool>();
		DelegateSupport.RegisterFunctionType<CraftingDialog, int>();
		DelegateSupport.RegisterFunctionType<CraftingDialog, string>();
		DelegateSupport.RegisterActionType<CraftingDialog>();
		DelegateSupport.RegisterFunctionType<CraftingDialog, WorkshopCollect>();
		DelegateSupport.RegisterFunctionType<CraftingQueueSlotViewModel, CraftingQueueSlotModel>();
		// CraftingQueueSlotModel and its nested STATE type are two distinct second type arguments
		// for CraftingQueueSlotViewModel.
		DelegateSupport.RegisterFunctionType<CraftingQueueSlotViewModel, CraftingQueueSlotModel.STATE>();
		DelegateSupport.RegisterFunctionType<CraftingQueueSlotViewModel, bool>();
		DelegateSupport.RegisterFunctionType<CraftingQueueSlotViewModel, float>();
		DelegateSupport.RegisterFunctionType<CraftingQueueSlotViewModel, string>();
		DelegateSupport.RegisterActionType<CraftingQueueSlotViewModel>();
		DelegateSupport.RegisterFunctionType<CritterBuyTreatsAttractsCell, ProtoCritterHabitat.UI_BACKGROUND>();
		DelegateSupport.RegisterFunctionType<CritterBuyTreatsAttractsCell, bool>();
		DelegateSupport.RegisterFunctionType<CritterBuyTreatsAttractsCell, string>();
		DelegateSupport.RegisterFunctionType<CritterBuyTreatsCell, ProtoCritter[]>();
		DelegateSupport.RegisterFunctionType<CritterBuyTreatsCell, bool>();
		RegisterFunctionTypes14();
	}

	/// <summary>
	/// Fifteenth link: critter treat cells and dialog, critter center, and critter collection card
	/// and cell classes.
	/// </summary>
	private void RegisterFunctionTypes14() {
		CrittercismAndroid.LeaveBreadcrumb("Start of function 14");
		DelegateSupport.RegisterFunctionType<CritterBuyTreatsCell, int>();
		DelegateSupport.RegisterFunctionType<CritterBuyTreatsCell, string>();
		DelegateSupport.RegisterActionType<CritterBuyTreatsCell>();
		DelegateSupport.RegisterFunctionType<CritterBuyTreatsDialog, string[]>();
		DelegateSupport.RegisterActionType<CritterBuyTreatsDialog>();
		DelegateSupport.RegisterFunctionType<CritterCenterDialog, bool>();
		DelegateSupport.RegisterFunctionType<CritterCenterDialog, int>();
		DelegateSupport.RegisterActionType<CritterCenterDialog>();
		// ProtoCritter.RARITY and ProtoCritterHabitat.UI_BACKGROUND are nested types of two
		// different outer classes. Both are paired with CritterCollectionCard and again with
		// CritterCollectionCell just below.
		DelegateSupport.RegisterFunctionType<CritterCollectionCard, ProtoCritter.RARITY>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCard, ProtoCritterHabitat.UI_BACKGROUND>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCard, bool>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCard, int>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCard, string>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCard, string[]>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCell, ProtoCritter.RARITY>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCell, ProtoCritterHabitat.UI_BACKGROUND>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCell, bool>();
		DelegateSupport.RegisterFunctionType<CritterCollectionCell, string>();
		DelegateSupport.RegisterActionType<CritterCollectionCell>();
		// The CritterCollectionDialog registration is the last registration shown in this link and
		// takes an array of CritterCollectionCellModel.
		DelegateSupport.RegisterFunctionType<CritterCollectionDialog, CritterCollectionCellModel[]>();
		// Hands on to the next numbered link in the same way as every earlier method, so the whole
		// chain still runs inside the single Awake call that started it.
		RegisterFunctionTypes15();
	}
}
