/*
 * Waiting state that triggers ActivateForAll only when the manager exists, the event is eligible
 * for all and for this player, and the manager reports DataLoadedFromEOS. If any check fails, the
 * state keeps waiting.
 */
using UnityEngine;

using Wellezo.Core.Platform;
using Wellezo.Core.Tasks;
using Wellezo.Dravalin.MiniLogger;
using Wellezo.SlotVenture.UI.ViewModels;

public class Connect4EventV2NotStartedState : EventV2NotStartedState<Connect4EventV2Manager.Trigger, Connect4EventV2Manager.EventContext>
{
	public Connect4EventV2NotStartedState() : base()
	{
	}

	protected override void ActivateForAllIfStartable()
	{
		if (_manager != null && _manager.IsEligibleForAll() && _manager.IsEligibleForMe() && Connect4EventV2Manager.Instance.DataLoadedFromEOS)
		{
			ActivateForAll();
		}
	}

	protected override void ActivateForAll()
	{
		_machine.Trigger(Connect4EventV2Manager.Trigger.ActivateForAll);
	}
}
