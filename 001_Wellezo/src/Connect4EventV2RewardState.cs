/*
 * Phase reward state. Opening the reward dialog tracks a milestone, closes the main event dialog
 * and shows the reward view. Leaving the state rolls and grants the phase's loot table, advances
 * the phase, closes the reward dialog, opens the milestone MOTD and requests a save. AdvancePhase
 * either starts the next phase or, on the last one, sets DidWinEvent, which
 * Connect4EventV2SubRewardState later reads to trigger CompleteEvent.
 */
using UnityEngine;
using System.Collections.Generic;

using Wellezo.Core.Util;

public class Connect4EventV2RewardState : BaseCraftingEventV2RewardState<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	public Connect4EventV2RewardState() : base()
	{
	}

	protected override string RewardDialog { get { return _context.ProtoEventV2.RewardDialog; } }
	protected override ProtoQuest PhaseQuest { get { return _context.CurrentPhase.quest; } }
	protected override string LootTableId { get { return _context.CurrentPhase.data.rewardsLootTableId; } }

	protected override void OpenRewardDialog()
	{
		SVSoundManager.Instance.PlaySoundEvent("FVP_STI_CTM_Win");
		if (StatManager.Instance != null)
		{
			int phaseNumber = 0;
			if (_context != null)
            {
                // Milestone numbers are 1-based: a PhaseIndex of 2 tracks
                // "event_reward_3_redeemed_" plus the stats genus.
                phaseNumber = _context.PhaseIndex + 1;
            }
            StatManager.Instance.TrackMilestone("event_reward_" + phaseNumber + "_redeemed_"  + _context.GetStatsGenus(), "1");
		}

		EventV2_GEM_MainViewModel conn4UI = SVUIManager.Instance.GetOpenDialogByType<EventV2_GEM_MainViewModel>();

		if(conn4UI != null)
		{
			SVUIManager.Instance.CloseDialog(conn4UI.gameObject);
		}

		OpenRewardDialog<Connect4EventV2_RewardViewModel>();
	}

	protected override void AdvancePhase()
	{
		_context.CurrentPhase.state = PhaseStates.Complete;
		if (!_context.IsLastPhase)
		{
			_context.PhaseIndex++;
			_context.CurrentPhase.StartPhaseIfUnlocked();
		}
		else
		{
			_context.DidWinEvent = true;
		}
	}

	protected override void DoExiting()
	{
		if (LootTableManager.Instance != null)
		{
			// Doobers start from the world point at the centre of the UI camera's viewport, 10
			// units deep.
			Vector3 position = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10.0f));
			ProtoLootTable lootTable = SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>(LootTableId);
			if(lootTable != null)
			{
				List<BaseReward> rewards = LootTableManager.Instance.RollRewards(lootTable.id);

				string marketItemId = string.Empty;

				foreach (BaseReward reward in rewards)
				{
					if (reward is IGrantableReward)
					{
						ProtoData protoItem = SVProtoDatabase.GetDataByTypeAndId<ProtoData>(reward.ItemId);
						// If several rewards are market items, the last one wins, and only its
						// market dialog opens after granting.
						if (protoItem is IProtoMarketItem)
						{
							marketItemId = protoItem.id;
						}

						// Dooberable rewards are granted with a fly-out; other grantable rewards
						// use Grant(false).
						if (reward is IDooberableReward)
						{
							(reward as ItemReward).GrantWithDoobers(position, 0.0f, 0, true);
						}
						else if (!(reward as IGrantableReward).Grant(false))
						{
							continue;
						}
					}
				}

				if (!string.IsNullOrEmpty(marketItemId))
				{
					Market.OpenDialog(marketItemId);
				}
			}

			// Runs whenever the loot table manager exists, even if the loot table id has no proto.
			AdvancePhase();
		}

		if (SVUIManager.Instance.GetOpenDialogByType<Connect4EventV2_RewardViewModel>()!=null)
		{
			SVUIManager.Instance.CloseDialogsByType<Connect4EventV2_RewardViewModel>();
		}

        Connect4EventV2Manager.Instance.OpenMilestoneMOTD();
        SVGameManager.RequestSaveUserBlob();
	}
}
