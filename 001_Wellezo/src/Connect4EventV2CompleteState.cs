/*
 * End-of-event state that reports active for all but not active for me. Entering, whether fresh or
 * from storage, completes the side quest line's tasks and subscribes to solved boards, so a board
 * finished here still triggers StartSubReward. Exiting drops that subscription.
 */
using UnityEngine;

using Wellezo.Core.Util;

public class Connect4EventV2CompleteState : EventV2State<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	public Connect4EventV2CompleteState() : base()
	{
	}

	public override bool IsActiveForMeState
	{
		get { return false; }
	}
	public override bool IsActiveForAllState
	{
		get { return true; }
	}

	protected override void DoEnteringFromStorage()
	{
		Connect4OfferSet.Connect4Solved += HandleConnect4Solved;
		CompleteSideQuests();
	}

	protected override void DoEntering()
	{
		Connect4OfferSet.Connect4Solved += HandleConnect4Solved;
		CompleteSideQuests();
	}

	protected override void DoExiting()
	{
		Connect4OfferSet.Connect4Solved -= HandleConnect4Solved;
	}

	private void CompleteSideQuests()
	{
		// Nothing happens without a quest manager or with no side quest line configured.
		// Otherwise, tasks are completed starting from the first quest of that line.
		if (SVQuestManager.Instance == null || string.IsNullOrEmpty(_context.ProtoConnect4Event.sideQuestLine))
		{
			return;
		}

		ProtoQuest protoQuest = SVQuestManager.Instance.GetFirstQuestInQuestLine(_context.ProtoConnect4Event.sideQuestLine);
		SVQuestManager.Instance.CompleteTasksForQuestline(protoQuest);
	}

	private void HandleConnect4Solved(Connect4OfferSet offerSet)
	{
		_machine.Trigger(Connect4EventV2Manager.Trigger.StartSubReward);
	}
}
