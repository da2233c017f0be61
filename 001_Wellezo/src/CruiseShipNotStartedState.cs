/*
 * Waits until the cruise ship feature is enabled and a manager exists, then triggers Cooldown.
 * Both entry paths subscribe to level-up, alliance initialization, alliance change and experiment
 * override events, each of which rechecks, and they also check once right away. Exiting removes
 * all four handlers.
 */
using UnityEngine;

public class CruiseShipNotStartedState : CruiseShipStateBase {
	
	public CruiseShipNotStartedState() {
		
	}

	public override bool IsActiveForMeState { get { return true; } }

	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEnteringFromStorage() {
		base.DoEnteringFromStorage();
		CommonEnter();
	}

	protected override void DoEntering() {
		base.DoEntering();
		CommonEnter();
	}

	protected void CommonEnter () {
		SVLevelManager.LevelUp += this.HandleLevelUp;
		AllianceManager.AllianceInitialized += TryEnterCooldown;
		AllianceManager.CurrentAllianceChanged += TryEnterCooldown;
		SVExperimentManagerBase.OnNewExperimentOverrides += TryEnterCooldown;
		
		// Checking at once lets an already enabled feature move on without waiting for any event.
		TryEnterCooldown ();
	}
	
	protected void UnregisterHandlers() {
		SVLevelManager.LevelUp -= this.HandleLevelUp;
		AllianceManager.AllianceInitialized -= TryEnterCooldown;
		AllianceManager.CurrentAllianceChanged -= TryEnterCooldown;
		SVExperimentManagerBase.OnNewExperimentOverrides -= TryEnterCooldown;

	}

	protected override void DoExiting() {
		UnregisterHandlers();
		base.DoExiting();
	}
	
	protected void TryEnterCooldown() {
		// If either condition fails, nothing happens until one of the subscribed events fires
		// again.
		if (_manager != null && CruiseShipManager.IsFeatureEnabled()) {
			this._machine.Trigger (CruiseShipTrigger.Cooldown);
		}
	}

	/// <summary>
	/// The level-up arguments are ignored; a level-up only prompts a recheck.
	/// </summary>
	public void HandleLevelUp (SVLevelManager levelManager, ProtoLevel protoLevel) {
		TryEnterCooldown ();
	}
}
