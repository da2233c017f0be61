/*
 * Shows a boost collection quest's status: it fills the sub-body label with the first task's
 * progress, marks the quest UI as seen on the manager, and shows the reward object that matches
 * the first peeked reward. The two navigation methods close all dialogs and open the community
 * dialog. They then subscribe a static handler to its started event; that handler selects a tab,
 * unsubscribes itself and records a stat count.
 */
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class BoostCollectionQuestStatusDialog : QuestStatusDialog
{
	public UILabel bodyLabel;
	public UILabel subBodyLabel;	

	public GameObject bronzeReward = null;
	public GameObject silverReward = null;
	public GameObject goldReward = null;

	public override void questStatusStart()
	{
		// When the manager instance tests false, the labels are left unchanged and the seen flag
		// is not set.
		if (BoostCollectionManager.Instance)
		{	
			bodyLabel.text = string.Empty;
			// Progress is read only from the first task and passed as name/value pairs; for
			// example, a progress of 3 on an amount of 10 fills "current" with 3 and "total" with
			// 10.
			subBodyLabel.text = ZLoc.T2("Dialogs", "Boost_Collection_Series_01_current", new object[] { "current", Quest.tasks[0].runtimeProgress, "total", Quest.tasks[0].amount });
			BoostCollectionManager.Instance.hasSeenQuestUI = true;
		}	
	}

	public override void ShowTasks()
	{
	}

	public override void ShowRewards()
	{
		// initialize 
		bronzeReward.SetActive(false);
		silverReward.SetActive(false);
		goldReward.SetActive(false);

		// Quest Reward check
		ProtoQuestReward reward = QuestRewardManager.PeekQuestRewards(Quest)[0];
		if (reward.item == "Boost_Collection_Bronze_Reward")
			bronzeReward.SetActive(true);

		if (reward.item == "Boost_Collection_Silver_Reward")
			silverReward.SetActive(true);

		if (reward.item == "Boost_Collection_Gold_Reward")
			goldReward.SetActive(true);
	}

	public override void GoToBoostsTab()
	{
		SVUIManager.Instance.CloseAllDialogs();

		CommunityDialog communityDialog = SVUIManager.Instance.OpenCustomDialog<CommunityDialog>();
		if (communityDialog != null)
		{
			// The tab is selected when the dialog raises its started event, not right after
			// opening, and the handler is attached only if a dialog was returned.
			CommunityDialog.OnCommunityDialogStarted += BoostsTabSelect;
		}
	}

	private static void BoostsTabSelect()
	{
		if (CommunityDialog.Instance != null)
		{
			if (CommunityDialog.Instance.BoostTab != null)
			{
				CommunityDialog.Instance.BoostTab.Select();
			}
		}
		// The handler removes itself, so a later start of the community dialog does not select
		// this tab again.
		CommunityDialog.OnCommunityDialogStarted -= BoostsTabSelect;


		 StatManager.Instance.TrackCount("game_actions",
			"personal_boost",
			"hud_quest_ui",
			"use_boosts",
			1);
	}

	public override void GoToBoostCollectionTab()
	{
		SVUIManager.Instance.CloseAllDialogs();

		CommunityDialog communityDialog = SVUIManager.Instance.OpenCustomDialog<CommunityDialog>();
		if (communityDialog != null)
		{
			// This follows the same deferred pattern as GoToBoostsTab, but for the boost
			// collection tab.
			CommunityDialog.OnCommunityDialogStarted += BoostCollectionTabSelect;
		}
	}
	
	private static void BoostCollectionTabSelect()
	{
		if (CommunityDialog.Instance != null)
		{
			if (CommunityDialog.Instance.BoostCollectionTab != null)
			{
				CommunityDialog.Instance.BoostCollectionTab.Select();
			}
		}
		CommunityDialog.OnCommunityDialogStarted -= BoostCollectionTabSelect;

		 StatManager.Instance.TrackCount("game_actions",
			"personal_boost",
			"hud_quest_ui",
			"my_rewards",
			1);
	}
}
