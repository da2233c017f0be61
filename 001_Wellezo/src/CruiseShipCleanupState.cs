/*
 * Ends a cruise. On entry it reads the current cruise's cleanup dialog and league promotion state,
 * asks the context to finalize, and in the finalize callback starts the cleanup flow and triggers
 * Reset. A restore from storage runs the same steps and then also triggers Reset directly. Exiting
 * clears the ship variant.
 */
using UnityEngine;
using Wellezo.Core.Util;

public class CruiseShipCleanupState : CruiseShipStateBase {

	public CruiseShipCleanupState() {

	}

	public override bool IsActiveForMeState { get { return false; } }

	public override bool IsActiveForAllState { get { return false; } }

	protected override void DoEntering() {
		CommonEnter();
	}

	protected override void DoEnteringFromStorage() {
		CommonEnter();
		this._machine.Trigger(CruiseShipTrigger.Reset);
	}

	private void CommonEnter() {
		CleanUp();
	}

	protected override void DoExiting() {
		SVAssetManager.SetCruiseShipVariant (string.Empty);
	}

	const string DEFAULT_CLEANUP_DIALOG = "UI-Prefabs-F2M/CruiseShip/CruiseShip_ExpiredPopup";

	private void CleanUp() {
		string cleanupDialog = string.Empty;

		// With no context or no current cruise, nothing is finalized and a normal entry triggers
		// no transition from here.
		if (_context != null && _context.CurrentCruise != null) {

			if (_context.CurrentCruise != null) {
				cleanupDialog = _context.CurrentCruise.Data.cleanupDialog;
			} else {
				cleanupDialog = DEFAULT_CLEANUP_DIALOG;
			}

			string _promotionState = string.Empty;

			if(_context.CurrentCruise != null ) {
				// Held in a local that the nested cleanup callback captures. Only the exact value
				// "Promote" opens the rating card.
				_promotionState = _context.CurrentCruise.getLeaguePromotionState();
			}

			_context.FinalizeContextForCruiseEnd(() => {
				CleanUpManager.InitiateCleanUp(cleanupDialog, false, (ProtoThemedContent)null, () => {
					if (_promotionState == "Promote") {
			        	RateThisGameMotdManager.OpenRatingCard();
					}
				});
				// Reset is triggered right after cleanup is started, not from the cleanup
				// completion callback.
				this._machine.Trigger(CruiseShipTrigger.Reset);
			});
		}
	}
}
