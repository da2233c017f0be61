/*
 * Final cleanup state. On any entry it starts the clean-up flow with the event's two cleanup
 * dialogs and triggers Reset, but only when a context and event proto exist. On exit it clears the
 * manager's loaded, tutorial and bingo-count fields. It also returns the context to phase 0 with
 * every phase unlocked, no win flag and no offer set manager, so a later run starts from scratch.
 */
using UnityEngine;

using Wellezo.Dravalin.MiniLogger;
using Wellezo.Core.Util;

public class Connect4EventV2EndedState : EventV2EndState<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	public Connect4EventV2EndedState() : base()
	{
		
	}

	protected override void DoEntering()
	{
		CommonEnter();
	}

    protected override void DoEnteringFromStorage()
	{
		CommonEnter();
	}

	private void CommonEnter()
	{
        CleanUp();
    }

	private void CleanUp()
	{
		if(_context != null && _context.ProtoEventV2 != null)
		{
			CleanUpManager.InitiateCleanUp(_context.ProtoEventV2.CleanupDialog, _context.ProtoConnect4Event.CleanupDialogWithNoCoin, true, null, null);
			_machine.Trigger(Connect4EventV2Manager.Trigger.Reset);
		}
	}

	protected override void DoExiting()
	{
		// Without a manager instance, none of this reset happens, including the context fields.
		if(Connect4EventV2Manager.Instance != null)
        {
            Connect4EventV2Manager.Instance.DataLoadedFromEOS = false;
            Connect4EventV2Manager.Instance.FTUEStarted = false;
            Connect4EventV2Manager.Instance.SingleBingoCount = 0;
            Connect4EventV2Manager.Instance.DoubleBingoCount = 0;
            Connect4EventV2Manager.Instance.TripleBingoCount = 0;
            Connect4EventV2Manager.Instance.TripleBingoBuyThrough = 0;

			foreach(Connect4EventV2Phase phase in _context.Phases)
			{
				phase.state = PhaseStates.Unlocked;
			}

            _context.PhaseIndex = 0;
            _context.DidWinEvent = false;
            _context.OfferSetManager = null;
        }
	}
}
