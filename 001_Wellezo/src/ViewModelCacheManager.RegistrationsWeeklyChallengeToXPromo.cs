/*
 * Registers delegate types with DelegateSupport for the weekly challenge, wholesaler, workshop and
 * cross-promo view models, through a chain of private methods in the partial
 * ViewModelCacheManager. Each method first leaves a numbered Crittercism breadcrumb, then makes
 * its registrations. Methods 72 through 75 each end by calling the next-numbered method, so a call
 * to RegisterFunctionTypes72 runs 72 through 76 in order. RegisterFunctionTypes76 makes one
 * registration and calls nothing after it, so the chain stops there. RegisterFunctionType takes an
 * owner type and a result type, while RegisterActionType takes only the owner type.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ViewModelCacheManager : MonoBehaviour
{
	/// <summary>
	/// Covers the progress, ratings-reward cell and ratings-reward view models. Because each link
	/// calls the next, entering here also runs links 73 to 76.
	/// </summary>
	private void RegisterFunctionTypes72()
	{
		// The breadcrumb comes before any registration, so if a call below throws, the last
		// breadcrumb in a crash report names this link.
		CrittercismAndroid.LeaveBreadcrumb("Start of function 72");
		// The same owner is registered once for each distinct result type. For example, the
		// progress view model is paired with eight result types: ProtoLeague, bool, int, int[],
		// long, float, string and RewardInfo[].
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_ProgressViewModel, ProtoLeague>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_ProgressViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_ProgressViewModel, int>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_ProgressViewModel, int[]>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_ProgressViewModel, long>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_ProgressViewModel, float>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_ProgressViewModel, string>();
		// The action registration has no result type argument, only the owner.
		DelegateSupport.RegisterActionType<WeeklyChallengeEventV2_ProgressViewModel>();
		// RewardInfo is named through its enclosing class, so renaming or moving that class means
		// changing this line too.
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_ProgressViewModel, WCTournament_LeaderboardMember_RewardViewModel.RewardInfo[]>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardCellViewModel, ProtoData>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardCellViewModel, ProtoInventoryItem>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardCellViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardCellViewModel, string>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardCellViewModel, GameObject>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardViewModel, int>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardViewModel, float>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardViewModel, string>();
		DelegateSupport.RegisterActionType<WeeklyChallengeEventV2_RatingsRewardViewModel>();
		// EventContext is nested in WeeklyChallengeEventV2Manager, not in the view model it is
		// paired with.
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RatingsRewardViewModel, WeeklyChallengeEventV2Manager.EventContext>();
		// The hand-off comes after all of this link's registrations, so the breadcrumbs appear in
		// ascending order: 72, then 73, and so on.
		RegisterFunctionTypes73();
	}

	/// <summary>
	/// Continues with the reward scroll, reward slot and building view models, then the active
	/// wholesaler view model.
	/// </summary>
	private void RegisterFunctionTypes73()
	{
		CrittercismAndroid.LeaveBreadcrumb("Start of function 73");
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardScrollViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardScrollViewModel, int>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardScrollViewModel, int[]>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardScrollViewModel, string>();
		DelegateSupport.RegisterActionType<WeeklyChallengeEventV2_RewardScrollViewModel>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardScrollViewModel, WeeklyChallengeEventV2Manager.EventContext>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardSlotViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardSlotViewModel, int>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardSlotViewModel, string>();
		DelegateSupport.RegisterActionType<WeeklyChallengeEventV2_RewardSlotViewModel>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2_RewardSlotViewModel, WeeklyChallengeEventV2Manager.EventContext>();
		// The building view model is the only owner in this file paired with LeagueCategory.
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2BuildingViewModel, LeagueCategory>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2BuildingViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WeeklyChallengeEventV2BuildingViewModel, string>();
		DelegateSupport.RegisterActionType<WeeklyChallengeEventV2BuildingViewModel>();
		// The wholesaler registrations start here and continue in the next link, so this owner
		// family spans two methods.
		DelegateSupport.RegisterFunctionType<WholesalerActiveViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WholesalerActiveViewModel, int>();
		DelegateSupport.RegisterFunctionType<WholesalerActiveViewModel, long>();
		DelegateSupport.RegisterFunctionType<WholesalerActiveViewModel, float>();
		DelegateSupport.RegisterActionType<WholesalerActiveViewModel>();
		// Hands off to link 74 once every registration above is done.
		RegisterFunctionTypes74();
	}

	/// <summary>
	/// Registers the remaining wholesaler view models: base, physical, visit cell, visit and wait.
	/// </summary>
	private void RegisterFunctionTypes74()
	{
		CrittercismAndroid.LeaveBreadcrumb("Start of function 74");
		// The base view model gets function registrations only; every other wholesaler owner here
		// also gets an action registration.
		DelegateSupport.RegisterFunctionType<WholesalerBaseViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WholesalerBaseViewModel, object[]>();
		DelegateSupport.RegisterFunctionType<WholesalerBaseViewModel, string>();
		DelegateSupport.RegisterFunctionType<WholesalerPhysicalViewModel, bool>();
		DelegateSupport.RegisterActionType<WholesalerPhysicalViewModel>();
		// The result type is the physical view model's own nested dialog-state type.
		DelegateSupport.RegisterFunctionType<WholesalerPhysicalViewModel, WholesalerPhysicalViewModel.WholeSalerDialogState>();
		// The visit cell is paired with the social help button state and request type, and the
		// visit view model below is paired with a SocialHelpRequest array.
		DelegateSupport.RegisterFunctionType<WholesalerVisitCellViewModel, SocialHelpButtonState>();
		DelegateSupport.RegisterFunctionType<WholesalerVisitCellViewModel, SocialHelpRequestType>();
		DelegateSupport.RegisterFunctionType<WholesalerVisitCellViewModel, bool>();
		DelegateSupport.RegisterFunctionType<WholesalerVisitCellViewModel, int>();
		DelegateSupport.RegisterFunctionType<WholesalerVisitCellViewModel, string>();
		DelegateSupport.RegisterActionType<WholesalerVisitCellViewModel>();
		DelegateSupport.RegisterFunctionType<WholesalerVisitViewModel, SocialHelpRequest[]>();
		DelegateSupport.RegisterFunctionType<WholesalerVisitViewModel, float>();
		DelegateSupport.RegisterFunctionType<WholesalerVisitViewModel, string>();
		DelegateSupport.RegisterActionType<WholesalerVisitViewModel>();
		DelegateSupport.RegisterFunctionType<WholesalerWaitViewModel, OrderTask[]>();
		DelegateSupport.RegisterFunctionType<WholesalerWaitViewModel, int>();
		DelegateSupport.RegisterFunctionType<WholesalerWaitViewModel, float>();
		DelegateSupport.RegisterActionType<WholesalerWaitViewModel>();
		// Hands off to link 75 after the wait view model's registrations.
		RegisterFunctionTypes75();
	}

	/// <summary>
	/// Covers WorkshopCollect and WorkshopLockedPanel, then begins the cross-promo reward dialog.
	/// </summary>
	private void RegisterFunctionTypes75()
	{
		CrittercismAndroid.LeaveBreadcrumb("Start of function 75");
		// WorkshopCollect has the most registrations of any owner in the chain: twelve function
		// types and one action.
		DelegateSupport.RegisterFunctionType<WorkshopCollect, BlobSaveDictionary>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, FastFinishParams>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, ProtoWorkshop>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, bool>();
		// Generic results such as KeyValuePair<string, int>[] and List<CraftingJob> depend on the
		// System.Collections.Generic import at the top of the file.
		DelegateSupport.RegisterFunctionType<WorkshopCollect, KeyValuePair<string, int>[]>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, List<CraftingJob>>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, int>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, long>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, string>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, string[]>();
		DelegateSupport.RegisterActionType<WorkshopCollect>();
		// WorkshopUnlockedCallback is nested inside WorkshopCollect itself and is registered here
		// as a result type.
		DelegateSupport.RegisterFunctionType<WorkshopCollect, WorkshopCollect.WorkshopUnlockedCallback>();
		DelegateSupport.RegisterFunctionType<WorkshopCollect, WorkshopCollectState>();
		DelegateSupport.RegisterFunctionType<WorkshopLockedPanel, bool>();
		DelegateSupport.RegisterFunctionType<WorkshopLockedPanel, int>();
		DelegateSupport.RegisterFunctionType<WorkshopLockedPanel, string>();
		DelegateSupport.RegisterActionType<WorkshopLockedPanel>();
		// The cross-promo reward dialog is split across two links: int, string and its action are
		// registered here, and its reward array in the last link.
		DelegateSupport.RegisterFunctionType<XPromoRewardDialogViewModel, int>();
		DelegateSupport.RegisterFunctionType<XPromoRewardDialogViewModel, string>();
		DelegateSupport.RegisterActionType<XPromoRewardDialogViewModel>();
		// Hands off to link 76 as the final step of this method.
		RegisterFunctionTypes76();
	}

	/// <summary>
	/// The last link leaves its breadcrumb, makes one registration and calls no further method.
	/// </summary>
	private void RegisterFunctionTypes76()
	{
		CrittercismAndroid.LeaveBreadcrumb("Start of function 76");
		// Any registration added after this one must go here or be reached by a call from here,
		// because the chain returns after this line.
		DelegateSupport.RegisterFunctionType<XPromoRewardDialogViewModel, XPromoRewardDialogViewModel.XPromoReward[]>();
	}
}
