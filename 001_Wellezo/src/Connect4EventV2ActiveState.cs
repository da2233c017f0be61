/*
 * Main playing state. It listens for changes to the event points item in the currency inventory
 * and for solved Connect4 boards. A points change re-checks the phase threshold and may trigger
 * StartReward, or StartEndSequence on the last phase. A solved board records how many
 * connect-fours count toward the sub-reward and triggers StartSubReward. Subscriptions are paired
 * in RegisterEvents and UnregisterEvents.
 */
using UnityEngine;
using Wellezo.Core.Util;

public class Connect4EventV2ActiveState : BaseCraftingEventV2ActiveState<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	public Connect4EventV2ActiveState() : base() { }

	protected override ProtoQuest PhaseQuest { get { return _context.CurrentPhase.quest; } }

	protected override void StartPhaseIfUnlocked()
	{
		if (_context != null && _context.CurrentPhase != null)
		{
			_context.CurrentPhase.StartPhaseIfUnlocked();
		}
	}

	protected override void RegisterEvents()
	{
		base.RegisterEvents(); 
		SVEngineNotifications.ResourceChanged += OnResourceChanged;
		Connect4OfferSet.Connect4Solved       += HandleConnect4Solved;
	}

	protected override void CheckForTransition()
	{
		TransitionToNextPhase();
	}

	protected override void UnregisterEvents()
	{
		base.UnregisterEvents();
		SVEngineNotifications.ResourceChanged -= OnResourceChanged;
		Connect4OfferSet.Connect4Solved       -= HandleConnect4Solved;
	}

	private void OnResourceChanged(string inventoryName, string itemName, int amount, int delta, bool updateHud = true)
	{
		// Other items and other inventories are ignored, so only event point changes re-check the
		// threshold.
		if (inventoryName == InventoryHelper.Currency.GetName() && itemName == _context.ProtoConnect4Event.eventPointsItem)
		{
			CheckForTransition(); 
		}
	}

	private void HandleConnect4Solved(Connect4OfferSet offerSet)
	{
		if (offerSet.DidBuythrough)
		{
			// A bought-through board counts as three connect-fours, whatever lines were actually
			// made.
			_context.NumConnect4 = 3;
		}
		else
		{
			_context.NumConnect4 = offerSet.NumConnect4s;
		}
		
        _machine.Trigger(Connect4EventV2Manager.Trigger.StartSubReward);
	}

	protected override void TransitionToNextPhase()
	{
		Connect4EventV2_OrderBoardViewModel connect4event = SVUIManager.Instance.GetOpenDialogByType<Connect4EventV2_OrderBoardViewModel>();

		if (connect4event != null)
		{
			SVUIManager.Instance.CloseDialog(connect4event.gameObject);
		}

		int phaseIndex = _context.PhaseIndex;
		// Example: with a threshold of 100 and a score of 120, this triggers StartReward, or
		// StartEndSequence on the last phase. A score of 90 triggers nothing, though the order
		// board dialog has already been closed.
		if (_context.currentScore >= _context.GetRewardBingoFromSaveData[phaseIndex])
		{
			if (_context.IsLastPhase)
			{
				_machine.Trigger(Connect4EventV2Manager.Trigger.StartEndSequence);
			}
			else
			{
				_machine.Trigger(Connect4EventV2Manager.Trigger.StartReward);
			}
		}
	}
}
