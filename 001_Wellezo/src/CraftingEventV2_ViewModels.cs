/*
 * Two view models for the crafting event: an intro message-of-the-day panel that can start the
 * event and shows a temporary hero's limited duration in days, and a reward panel that exposes the
 * current phase's rewards and advances the event's state machine when collected.
 */
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

[Unbindable]
public class CraftingEventV2_IntroMOTDViewModel : EventV2_MOTDViewModel<CraftingEventV2Manager.EventContext>
{
	public SVLocLabel CustomDurationLabel;
	/// <summary>
	/// Proto id looked up as a ProtoHero; the label is filled only for a temporary hero with a
	/// limitedTimeDuration.
	/// </summary>
	public string _itemId;

	public CraftingEventV2_IntroMOTDViewModel()
	{
	}

	public void StartEvent()
	{
		// Without a context or a manager instance there is no state to query, so the call does
		// nothing.
		if ((_eventContext == null) || (EventV2Manager.Instance == null))
		{
			return;
		}
		EventV2StateBase eventState = EventV2Manager.Instance.GetEventState(_eventContext.ID);
		// Only the active-for-all state can start the event; any other state, or none, is ignored.
		if (eventState != null && eventState is CraftingEventV2ActiveForAllState)
		{
			(eventState as CraftingEventV2ActiveForAllState).StartEventIfEligible();
		}
	}

	private void Start()
	{
		// Skips the database lookup outside play mode, such as in the editor.
		if (!Application.isPlaying)
		{
			return;
		}
		SetupCustomLabel();
	}

	private void SetupCustomLabel()
	{
		ProtoHero hero = SVProtoDatabase.GetDataByTypeAndId<ProtoHero>(_itemId);
		if ((hero != null) && hero.isTemp && (CustomDurationLabel != null) && !hero.limitedTimeDuration.IsNullOrEmpty())
		{
			// The duration is in seconds, 0 if it cannot be evaluated; integer division drops
			// partial days, e.g. 259200 s gives 3 and 129600 s gives 1.
			long durationSeconds = (long)hero.limitedTimeDuration.EvaluateOrDefault(0);
			int days = (int)durationSeconds / 86400;
			CustomDurationLabel.Localize("daysCount", days.ToString());
		}
	}
}

[Unbindable]
public class CraftingEventV2_RewardViewModel : ViewModelBase, IHardwareBackButtonHandler
{
	protected CraftingEventV2Manager.EventContext _eventContext;

	public CraftingEventV2_RewardViewModel()
	{
	}

	/// <summary>
	/// Clearing both flags keeps the hardware back button from closing this dialog, so collect is
	/// the way forward.
	/// </summary>
	public void OnHardwareBackButtonPressed(ref BackButtonFlags flags)
	{
		ToasterHelper.ShowInfoToaster(ZLoc.T2("Dialogs", "Toaster_BackButtonDisabled"));
		flags.BackButtonEnabled = false;
		flags.CloseDialogInEngine = false;
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		// Accepts only a single EventContext model; anything else leaves _eventContext unset.
		if ((models.Length != 1) || !(models[0] is CraftingEventV2Manager.EventContext))
		{
			return;
		}
		_eventContext = models[0] as CraftingEventV2Manager.EventContext;
	}

	public KeyValuePair<string, int>[] rewardIds
	{
		get
		{
			// Copies the current phase's reward pairs of item id and count into a new array.
			return ((IEnumerable<KeyValuePair<string, int>>)_eventContext.CurrentPhase.rewards).ToArray();
		}
	}

	public string rewardIcon
	{
		get
		{
			return _eventContext.CurrentPhase.rewardIcon;
		}
	}

	public string rewardLabel
	{
		get
		{
			return _eventContext.CurrentPhase.rewardName;
		}
	}

	public bool isLastPhase
	{
		get
		{
			return _eventContext.IsLastPhase;
		}
	}

	public void collect()
	{
		Solid.State.SolidMachine<CraftingEventV2Manager.Trigger> solidMachine = _eventContext.Machine as Solid.State.SolidMachine<CraftingEventV2Manager.Trigger>;
		// On the last phase the whole event completes; otherwise only the current phase completes.
		if (_eventContext.IsLastPhase)
		{
			solidMachine.Trigger(CraftingEventV2Manager.Trigger.CompleteEvent);
		}
		else
		{
			solidMachine.Trigger(CraftingEventV2Manager.Trigger.CompletePhase);
		}
	}
}
