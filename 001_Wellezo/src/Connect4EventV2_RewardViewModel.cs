/*
 * A dialog view model that shows the rewards of the current Connect4 event phase and, on collect,
 * moves the event's state machine on. Initialize must receive the event context before the rewards
 * or collect are used. The hardware back button is blocked and a toaster is shown instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Solid.State;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class Connect4EventV2_RewardViewModel : ViewModelBase, IHardwareBackButtonHandler
{
    public static event Action OnDialogSubrewardClosed;

    protected Connect4EventV2Manager.EventContext _eventContext;

    /// <summary>
    /// Setting both flags to false means the back button neither acts nor closes the dialog, so the
    /// player can only leave through collect.
    /// </summary>
    public void OnHardwareBackButtonPressed(ref BackButtonFlags flags)
    {
        ToasterHelper.ShowInfoToaster(ZLoc.T2("Dialogs", "Toaster_BackButtonDisabled"));
        flags.BackButtonEnabled = false;
        flags.CloseDialogInEngine = false;
    }

    public override void Initialize(ViewModelBase parent, params object[] models) {
        base.Initialize(parent, models);

        // Anything other than a single EventContext argument leaves _eventContext unset.
        if(models.Length != 1 || !(models[0] is Connect4EventV2Manager.EventContext))
        {
            return;
        }

        _eventContext = models[0] as Connect4EventV2Manager.EventContext;
    }

    public KeyValuePair<string, int>[] peekRewards {
        get {
            Dictionary<string, int> rewards = PeekRewards();
            // A null result becomes an empty array, so bindings never get null; otherwise the
            // dictionary's pairs are copied into an array.
            if (rewards == null)
                return new KeyValuePair<string, int>[0];

            List<KeyValuePair<string, int>> rewardList = new List<KeyValuePair<string, int>>(rewards);
            return rewardList.ToArray();
        }
    }

    public Dictionary<string, int> PeekRewards() {
        Connect4EventV2Phase currentPhase = _eventContext.CurrentPhase;

        // Rewards come back only when a phase exists and the loot table and granted market items
        // are loaded; otherwise the result is null.
        if(currentPhase != null
            && LootTableManager.Instance != null
            && InventoryHelper.GrantedMarketItems != null)
        {
            return currentPhase.rewards;
        }

        return null;
    }


    public void collect(){
        SolidMachine<Connect4EventV2Manager.Trigger> machine = _eventContext.Machine as SolidMachine<Connect4EventV2Manager.Trigger>;
        // The last phase fires CompleteEvent and any other phase fires CompletePhase; subscribers
        // are notified only after the trigger.
        if(_eventContext.IsLastPhase)
            machine.Trigger(Connect4EventV2Manager.Trigger.CompleteEvent);
        else
            machine.Trigger(Connect4EventV2Manager.Trigger.CompletePhase);
        

        if(OnDialogSubrewardClosed != null)
            OnDialogSubrewardClosed();
    }
}
