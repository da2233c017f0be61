/*
 * Sub-reward state after a board is solved. A fresh entry asks the manager for the sub-reward and
 * waits for OnMainUIAnimationComplete, while a restore skips that wait and opens the chest dialog
 * at once. Opening stores the connect-four count as LastWonReward, which
 * Connect4ChestCollectViewModel counts down. When the reward dialog closes, earned rewards are
 * granted, bingo counters rise and the next offer set is requested. The machine then moves to
 * CompleteEvent if the event was won, or StartPhase otherwise.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Wellezo.Core.Networking;
using Wellezo.Dravalin.MiniLogger;
using Wellezo.Core.Util;
using Wellezo.XPromo.Service.Model;

public class Connect4EventV2SubRewardState : EventV2State<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	private Connect4EventV2Manager.EventContext _eventContext;

	public Connect4EventV2SubRewardState() : base() { }

	public override bool IsActiveForMeState { get { return true; } }
	public override bool IsActiveForAllState { get { return true; } }

	private Connect4EventV2Manager.EventContext Connect4Context
	{
		get
		{
			return _context;
		}
	}

	protected override void DoEnteringFromStorage()
	{
		RewardComplete();
		Connect4EventV2SubRewardViewModel.OnDialogRewardClosed += onDialogClose;
	}

	protected override void DoEntering()
	{
		((Connect4EventV2Manager)_manager).DoSubReward();
		Connect4EventV2SubRewardViewModel.OnDialogRewardClosed += onDialogClose;
		Connect4EventV2Manager.OnMainUIAnimationComplete += RewardComplete;
	}

	private void onDialogClose()
	{
		// Unsubscribes first, so a second close event cannot run this handler twice.
		Connect4EventV2SubRewardViewModel.OnDialogRewardClosed -= onDialogClose;

        //Award from Chest
        if (Connect4EventV2Manager.Instance.RewardsEarned.Count > 0 && !Connect4EventV2Manager.Instance.GetStateName().Equals("Connect4EventV2TutorialState"))
		{
			onCollectComplete();
		}
		
		ItemManager.Instance.CheckForAndNotifyOfMarketUnlocks();

        // Counts from the still-active offer set, before GetNextOfferSet is asked for the next
        // one.
        IncreaseInCounter();
		Connect4Context.OfferSetManager.GetNextOfferSet(0, true);

        if (NetStatus.IsOnline())
        {
            Connect4EventV2Manager.Instance.OpenMainMOTD();
        }

        if (Connect4Context != null && Connect4Context.DidWinEvent)
		{
			_machine.Trigger(Connect4EventV2Manager.Trigger.CompleteEvent);
		}
		else
		{
			_machine.Trigger(Connect4EventV2Manager.Trigger.StartPhase);
		}
	}

	private void IncreaseInCounter()
    {
		if (Connect4Context != null && Connect4Context.OfferSetManager != null && Connect4Context.OfferSetManager.ActiveOfferSet != null)
		{
			Connect4OfferSet c4offerset = Connect4Context.OfferSetManager.ActiveOfferSet;
			int connect4s = c4offerset.NumConnect4s;

			// Exactly one counter rises. A buy-through is counted separately only when the
			// connect-four count is not 1–3, so a bought-through board with 2 lines adds to
			// DoubleBingoCount.
			if (connect4s == 1)
				Connect4EventV2Manager.Instance.SingleBingoCount += 1;
			else if (connect4s == 2)
				Connect4EventV2Manager.Instance.DoubleBingoCount += 1;
			else if (connect4s == 3)
				Connect4EventV2Manager.Instance.TripleBingoCount += 1;
			else if (c4offerset.DidBuythrough)
				Connect4EventV2Manager.Instance.TripleBingoBuyThrough += 1;
		}
	}

	private void onCollectComplete()
	{
		List<IGrantableReward> rewardsEarned = Connect4EventV2Manager.Instance.RewardsEarned;

		Connect4OfferSet c4offerset = Connect4Context.OfferSetManager.ActiveOfferSet;
		int points = c4offerset.GetRewardPoints();
		// The event points reward, sized by the board's reward points, is appended to the
		// manager's shared RewardsEarned list and granted with the rest.
		BaseReward connect4EventpointExtra = BaseReward.CreateRewardFromProtoId(Connect4Context.ProtoConnect4Event.eventPointsItem);
		
		if(connect4EventpointExtra != null && connect4EventpointExtra is IGrantableReward)
		{
			connect4EventpointExtra.Quantity = points;
			rewardsEarned.Add(connect4EventpointExtra as IGrantableReward);
		}

		string outcomesString = string.Empty;
		foreach(IGrantableReward reward in rewardsEarned)
		{
            // Builds a comma-terminated id list; for example, rewards "a" and "b" give "a,b,".
            outcomesString += reward.ItemId + ","; 
            reward.Grant(true);
			// Only hard, soft and special currencies get an economy inflow record.
			if(reward.ItemId == GameProtoDatabase.GetHardCostCurrencyName() || reward.ItemId == GameProtoDatabase.GetSoftCostCurrencyName() || GameProtoDatabase.IsSpecialCurrency(reward.ItemId))
			{
                StatManager.Instance.TrackEconomy(reward.Quantity, reward.ItemId, "inflow",  "bingo", "board_complete_reward", null, null);
			}
		}

        if (StatManager.Instance != null)
        {
            // The connect-four count is tracked as "<n>x"; for example, 2 gives "2x".
            StatManager.Instance.TrackCount(Connect4Context.ID, "connect_four", WellezoConvert.ToStringInvariant(c4offerset.NumConnect4s) + "x", WellezoConvert.ToStringInvariant(points), c4offerset.Id, outcomesString, 1); 
        }
	}

	protected override void DoExiting()
	{
		Connect4EventV2SubRewardViewModel.OnDialogRewardClosed -= onDialogClose;
		Connect4EventV2Manager.OnMainUIAnimationComplete -= RewardComplete;
	}

	public void OpenSubReward()
	{
		// Zero is raised to 1, so the chest countdown seeded from LastWonReward starts at 1 or
		// more.
		if (Connect4Context.NumConnect4 == 0)
		{
			Connect4Context.NumConnect4 = 1;
		}

		Connect4EventV2Manager.Instance.LastWonReward = Connect4Context.NumConnect4;

		SVUIManager.Instance.OpenDialogByName("UI-Prefabs-F2M/Bingo_EndOfRound_Reward");

		// Reset after opening, so the new chest's countdown must set the flag again.
		Connect4EventV2Manager.isClickedLootCompleted = false;
	}

	public void RewardComplete()
	{
        //Close out anything if needed
        if (SVUIManager.Instance != null)
        {
            EventV2_GEM_MainViewModel conn4UI = SVUIManager.Instance.GetOpenDialogByType<EventV2_GEM_MainViewModel>();
            if (conn4UI != null)
            {
                SVUIManager.Instance.CloseDialog(conn4UI.gameObject);
            }
        }

		OpenSubReward();
	}
}
