/*
 * Shows the end-of-cruise leaderboard rewards as two queued dialogs, grants the rewards when the
 * second closes, and then triggers Cleanup. A fresh entry computes the rewards earned and queues
 * the first dialog at once. A restore resets if there is no cruise. Otherwise it initializes or
 * refreshes the cruise's leaderboards, retries opening the dialog on HappinessUpdated, and
 * revalidates the cruise on each DAO update. _dialogQueued keeps the dialog from being queued
 * twice. It is cleared when a dialog comes back null and on exit.
 */
using UnityEngine;

public class CruiseShipLeaderboardRewardsState : CruiseShipStateBase {

	public CruiseShipLeaderboardRewardsState() {

	}

	public override bool IsActiveForMeState { get { return true; } }
	
	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEntering() {
		base.DoEntering();
		CommonEnter();
	}

	protected override void DoEnteringFromStorage() {
		base.DoEnteringFromStorage();
		CommonEnterFromStorage();
	}

	private void CommonEnter() {
		// Rewards earned are computed before the dialog is queued, the same order TryOpenDialog
		// uses.
		CruiseShipManager.Instance.CalculateLeaderboardRewardsEarned();
		openDialog();
	}

	private void CommonEnterFromStorage() {
		// Without a saved cruise there is nothing to reward, so the machine resets instead of
		// waiting.
		if (_context == null || _context.CurrentCruise == null) {
			this._machine.Trigger (CruiseShipTrigger.Reset);
			return;
		}
		
		TryInitialize();

		// Each later DAO update runs ValidateCurrentCruise, which may reload the cruise from the
		// server's last cruise.
		CruiseShipDAO.DAOUpdate += CruiseShipDAO_DAOUpdate;
	}

	protected override void DoExiting() {
		// Clearing the flag and every handler lets a later entry queue the dialog again from
		// scratch.
		_dialogQueued = false;

		CruiseShipRewardsPhase3ViewModel.OnDialogClosed -= OnDialogClose;
		CruiseShipRewardsPhase4ViewModel.OnDialogClosed -= OnPhase4DialogClose;
		CruiseShip.HappinessUpdated -= OnLeaderboardUpdate;
		CruiseShipDAO.DAOInitialized -= TryInitialize;
		CruiseShipDAO.DAOUpdate -= CruiseShipDAO_DAOUpdate;
		SVGameNotifications.PeriodicUpdate9Sec -= RetryOpenDialog;
	}

	private void TryInitialize() {
		CruiseShipDAO.DAOInitialized -= TryInitialize;

		// Missing leaderboards are initialized. If both the guild and top contributor boards have
		// expired, it tries to open the dialog and falls back to a guild refresh. Otherwise the
		// guild board is refreshed. Every path except a successful open goes on to wait for
		// HappinessUpdated.
		if (!_context.CurrentCruise.HasLeaderboards(true)) {
			Log("Initializing leaderboards for rewards");
			_context.CurrentCruise.InitializeLeaderboards(true);
		} else if(_context.CurrentCruise.GuildLeaderboard.HasExpired && _context.CurrentCruise.TopContributorLeaderboard.HasExpired ) {
			Log ("Expired leaderboards, so just try opening the dialog");
			// A successful open returns before subscribing to HappinessUpdated, since the dialog
			// is already queued.
			if (TryOpenDialog()) {
				return;
			}

			Log ("That didn't work, try force refresh");
			_context.CurrentCruise.GuildLeaderboard.ForceRefresh(true);
		} else {
			Log ("Force refresh the leaderboards the make sure they are correct");
			_context.CurrentCruise.GuildLeaderboard.ForceRefresh(true);
		}

		// and then wait for the updates from the leaderboards
		CruiseShip.HappinessUpdated += OnLeaderboardUpdate;
	}
	
	private void CruiseShipDAO_DAOUpdate() {
		ValidateCurrentCruise();
	}

	private void OnLeaderboardUpdate( string id ) {
		TryOpenDialog();
	}

	private bool ValidateCurrentCruise() {
				
		if (!CanDoStateChanges) {
			Log ("Waiting for DAO or Internet Connection, cannot validate current cruise");
			return false;
		}

		if (_context.CurrentCruise != null) {
			// A local cruise equal to the server's last cruise is reloaded from it. A different
			// cruise, or no server cruise, keeps the local data.
			if (_manager.MyCruiseShipDAO.LastCruise != null && CruiseShip.AreEqual(_manager.MyCruiseShipDAO.LastCruise, _context.CurrentCruise)) {
				Log ("Current cruise is reloading from server previous cruise.");
				_context.CurrentCruise.Load (_manager.MyCruiseShipDAO.LastCruise);
			} else {
				Log ("Current cruise is farther back than server previous cruise. Holding on to its data.");
			}
		} else {
			Error ("Saved cruise ship is null and not sure what to do with it");
			// A null cruise cannot be validated, so the machine resets and the method reports
			// failure.
			this._machine.Trigger (CruiseShipTrigger.Reset);
			return false;
		}
		
		return true;		
	}

	private bool _dialogQueued = false;

	private bool TryOpenDialog(){

		Log ("Trying to open leaderboard rewards dialog");
		// If we actually have initialized the Leaderboards.
		// This is a check that we are actually on our LAST cruise, not some random one from last week
		if (CanDoStateChanges && _context.CurrentCruise.AreLeaderboardsInitialized(false) && !_dialogQueued && !SVGameManager.VisitMode && !SVGameManager.VisitModeLoading) {

			// Any failed condition above returns false with no retry scheduled. Only an active
			// FTUE schedules one.
			if (FTUEManager.IsFTUEActive()) {
				Log (_context.ID + " Waiting for ftues to finish before triggering rewards");
				// RetryOpenDialog unsubscribes before retrying, so each 9-second tick makes one
				// attempt and resubscribes only while an FTUE remains active.
				SVGameNotifications.PeriodicUpdate9Sec += RetryOpenDialog;
				return false;
			}
			
			CruiseShipManager.Instance.CalculateLeaderboardRewardsEarned();
			openDialog();

			// No longer need to listen to this
			CruiseShip.HappinessUpdated -= OnLeaderboardUpdate;
			
			return true;
		}
		
		return false;
	}

	private void RetryOpenDialog() {
		SVGameNotifications.PeriodicUpdate9Sec -= RetryOpenDialog;
		TryOpenDialog ();
	}
	
	private void openDialog() {
		// Set before queuing, so later TryOpenDialog calls are refused while this dialog is
		// pending.
		_dialogQueued = true;
		// queue the UI. Once the game completes login failure, this will popup.
		SVUIManager.Instance.QueueCustomDialog<CruiseShipRewardsPhase3ViewModel>((UnityEngine.GameObject dialog, object data) => {
			if( dialog != null ) {
				CruiseShipRewardsPhase3ViewModel.OnDialogClosed += OnDialogClose;
			} else {
				// A null dialog means nothing was shown. Clearing the flag lets a later
				// TryOpenDialog queue it again.
				_dialogQueued = false;
			}
		}, null);
	}
	
	private void OnDialogClose() {
		// Closing the phase 3 dialog leads to the phase 4 dialog, whose close handler finishes the
		// state.
		CruiseShipRewardsPhase3ViewModel.OnDialogClosed -= OnDialogClose;
		
		// queue the UI. Once the game completes login failure, this will popup.
		SVUIManager.Instance.QueueCustomDialog<CruiseShipRewardsPhase4ViewModel>((UnityEngine.GameObject dialog, object data) => {
			if( dialog != null ) {
				CruiseShipRewardsPhase4ViewModel.OnDialogClosed += OnPhase4DialogClose;
			} else {
				_dialogQueued = false;
			}
		}, null);
	}
	
	private void OnPhase4DialogClose() {
		CruiseShipRewardsPhase4ViewModel.OnDialogClosed -= OnPhase4DialogClose;
		
		// Rewards are granted only after the phase 4 dialog closes, before Cleanup moves the
		// machine on. If the state exits first, its close handlers are removed and this state
		// grants nothing.
		CruiseShipManager.Instance.GrantLeaderboardRewards();
		CruiseShipManager.Instance.GrantLeaguePromotionRewards();
  		CruiseShipManager.Instance.addFinalRewardsLeaderBoard();
		_machine.Trigger (CruiseShipTrigger.Cleanup);
	}
}
