/*
 * Plays the cruise ship intro quest and triggers StartIntroFTUE once it completes. Both entry
 * paths subscribe to the generic quest hook and to quest events, and clear AnimationStarted. A
 * fresh entry waits for the static HUD button event before trying to start the quest, while a
 * restore tries at once. The attempt retries every 3 seconds while an FTUE is active, then starts
 * the quest and polls for completion as well as listening for the COMPLETE event. Exiting removes
 * every subscription this class makes.
 */
using UnityEngine;
using System;

public class CruiseShipIntroState : CruiseShipStateBase {

	public CruiseShipIntroState() {

	}

	public override bool IsActiveForMeState { get { return true; } }

	public override bool IsActiveForAllState { get { return true; } }

	/// <summary>
	/// A restore skips waiting for the HUD button and attempts the quest start immediately.
	/// </summary>
	protected override void DoEnteringFromStorage() {
		SharedEnter();
		TryStartIntroAnimation();
	}

	protected override void DoEntering() {
		SharedEnter();
		CruiseShipIntroState.HUDButtonClicked += HandleHUDBUttonClicked;
	}

	private void SharedEnter () {
		QuestHooks.GenericEvent +=  QuestHooks_GenericEvent;
		SVEngineNotifications.QuestEvent += OnQuestEvent;
		// Cleared on each entry so an earlier run's flag does not carry over.
		AnimationStarted = false;
	}

	protected override void DoExiting() {
		SVEngineNotifications.QuestEvent -= OnQuestEvent;
		SVEngineNotifications.PeriodicUpdate3sec -= OnPeriodicUpdate;
		SVEngineNotifications.PeriodicUpdate3sec -= TryStartIntroAnimation;
		CruiseShipIntroState.HUDButtonClicked -= HandleHUDBUttonClicked;
		QuestHooks.GenericEvent -= QuestHooks_GenericEvent;
		base.DoExiting();
	}

	const string INTRO_ANIM_FTUE = "FTUE_Repeatable_Cruise_Ship_Intro";

	/// <summary>
	/// Static, so RaiseHUDBUttonClicked reaches every subscribed intro state. With no subscriber
	/// the raise does nothing.
	/// </summary>
	private static event Action HUDButtonClicked;

	public static void RaiseHUDBUttonClicked () {
		if ( HUDButtonClicked != null ) {
			HUDButtonClicked();
		}
	}

	public static event System.Action OnAnimationStarted;
	private static void RaiseAnimationStarted () {
		if ( OnAnimationStarted != null ) {
			OnAnimationStarted();
		}
	}

	private void TryStartIntroAnimation () {

		if ( SVQuestManager.Instance == null ) {
			return;
		}

		// In case of an early fail, we will remove this periodic update. If the Quest State is found, it will be re-attached.
		SVEngineNotifications.PeriodicUpdate3sec -= TryStartIntroAnimation;
		ProtoQuest animQ = SVQuestManager.Instance.GetQuest( INTRO_ANIM_FTUE );
		if ( animQ == null ) {
			// No retry follows, because the 3-second subscription was already removed above.
			CruiseShipManager.Error(_context.ID + " failed to find Event FTUE Quest with name: \"FTUE_Repeatable_Cruise_Ship_Intro\"");
			return;
		}

		if ( FTUEManager.IsFTUEActive() ) {
			CruiseShipManager.Log (_context.ID + " Waiting for ftues to finish before triggering: \"FTUE_Repeatable_Cruise_Ship_Intro\"");
			// Resubscribes itself, so the attempt repeats every 3 seconds until no FTUE is active.
			SVEngineNotifications.PeriodicUpdate3sec += TryStartIntroAnimation;
			return;
		}

		SVQuestManager.Instance.StartQuest( animQ, false );
		// Polling for completion runs alongside OnQuestEvent, so either path can trigger
		// HandleIntroComplete.
		SVEngineNotifications.PeriodicUpdate3sec += OnPeriodicUpdate;
	}

	protected void HandleHUDBUttonClicked() {
		// Unsubscribes first, so only the first click after an entry starts an attempt.
		CruiseShipIntroState.HUDButtonClicked -= HandleHUDBUttonClicked;
		TryStartIntroAnimation ();
	}

	protected void HandleIntroComplete() {
		this._machine.Trigger(CruiseShipTrigger.StartIntroFTUE);
	}

	public bool AnimationStarted { get; private set; }

	private void QuestHooks_GenericEvent( string eventId, string[] allParams ) {
		// Only this event id marks the animation as started. Other generic events and their
		// parameters are ignored.
		if( eventId == "ShowCruiseShip" ) {
			AnimationStarted = true;
			RaiseAnimationStarted();
		}
	}

	protected void OnQuestEvent(string questId, SVQuestEventType eventType) {
		if (!isContextValid("OnGenericQuestEvent")) {
			return;
		}

		// Only a COMPLETE event for the intro quest id advances the machine. Other quests and
		// event types are ignored.
		if (!string.IsNullOrEmpty(questId) && questId == INTRO_ANIM_FTUE && eventType == SVQuestEventType.COMPLETE) {
			HandleIntroComplete();
		}
	}

	private void OnPeriodicUpdate() {
		CheckForCompletion();
	}

	protected bool CheckForCompletion() {
		if (SVQuestManager.Instance == null || string.IsNullOrEmpty(INTRO_ANIM_FTUE)) {
			return false;
		}

		// Triggers the transition and returns true only when the quest manager reports the intro
		// quest completed.
		if (SVQuestManager.isQuestCompleted(INTRO_ANIM_FTUE)) {
			HandleIntroComplete();
			return true;
		}

		return false;
	}
}
