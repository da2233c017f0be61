/*
 * Active-for-all state of the event machine. On the first event start it marks the tutorial as
 * started, saves the user blob and triggers StartTutorial. When it is restored from storage after
 * the tutorial began, it asks for the post-tutorial offer set and triggers StartPhase. Handlers
 * are registered on entry and unregistered on exit.
 */
using UnityEngine;

using Wellezo.Core.Util;

public class Connect4EventV2ActiveForAllState : EventV2ActiveForAllState<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	public Connect4EventV2ActiveForAllState() : base()
	{
	}

	protected override void OnStartEvent()
	{
		base.OnStartEvent();

		// The flag check limits this to one pass per event run; Connect4EventV2EndedState clears
		// the flag on exit.
		if(!Connect4EventV2Manager.Instance.FTUEStarted)
		{
			Connect4EventV2Manager.Instance.FTUEStarted = true;
			SVGameManager.Instance.SaveUserBlob(true, false);

			_machine.Trigger(Connect4EventV2Manager.Trigger.StartTutorial);
		}
	}

	protected override void DoEnteringFromStorage()
	{
		Log("DoEnteringFromStorage()");

		if(Connect4EventV2Manager.Instance.FTUEStarted)
		{
			Connect4EventV2Manager.Instance.Connect4Context.OfferSetManager.GetNextOfferSetPostFTUE();
			_machine.Trigger(Connect4EventV2Manager.Trigger.StartPhase);
		}

		RegisterHandlers();
	}

	protected override void DoEntering()
	{
		Log("DoEntering()");
		RegisterHandlers();
	}

	protected override void DoExiting()
	{
		UnregisterHandlers();
	}

	protected override void RegisterHandlers()
	{
		base.RegisterHandlers();
	}

	protected override void UnregisterHandlers()
	{
		base.UnregisterHandlers();
	}

	public override void StartEventIfEligible()
	{
		base.StartEventIfEligible();
	}
}
