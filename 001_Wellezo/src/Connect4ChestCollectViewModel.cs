/*
 * A chest-opening countdown view. Initialize seeds the counter from
 * Connect4EventV2Manager.LastWonReward. A click starts the countdown: it subscribes to the global
 * UI timer, enables the Animator and disables the button. Each tick lowers the counter and
 * notifies "numTimer". Once the counter reaches zero, the manager's isClickedLootCompleted flag is
 * set and the static ChestCollect event fires. OnDestroy removes the timer subscription.
 */
using UnityEngine;

public class Connect4ChestCollectViewModel : ViewModelBase
{
    int numTimesClicked;
    private bool onClickTriggered;

    public static event System.Action ChestCollect;

    public Connect4ChestCollectViewModel()
    {
    }


    public override void Initialize(ViewModelBase parent, params object[] models)
    {

        onClickTriggered = false;
        // Seed example: a LastWonReward of 2 gives two ticks (2→1→0) before the chest completes.
        numTimesClicked = Connect4EventV2Manager.Instance.LastWonReward;
        base.Initialize(parent, models);
    }

    public void Awake()
    {
        if (!IsInitialized)
        {
            Initialize(null, null);
        }
    }

    void SVGameNotifications_UITimerUpdate()
    {
        numTimesClicked--;
        NotifyPropertyChanged("numTimer");
        // Uses <= so that a seed of zero or below still completes on the first tick.
        if (numTimesClicked <= 0)
        {
            Connect4EventV2Manager.isClickedLootCompleted = true;
            ChestCollect();
        }
    }

    public int numTimer
    {

        get
        {
            return numTimesClicked;
        }
    }

    public bool isNumTimerActive
    {
        get
        {
            return (numTimer >= 0);
        }
    }

    public void onClick()
    {

        // The guard makes the click one-shot, so the timer handler is subscribed only once.
        if (!onClickTriggered)
        {
            SVGameNotifications.UITimerUpdate += new System.Action(SVGameNotifications_UITimerUpdate);

            onClickTriggered = true;
            Animator anim = gameObject.GetComponent<Animator>();
            anim.enabled = true;
            GameUIButton but = gameObject.GetComponent<GameUIButton>();
            but.enabled = false;

        }
    }

    protected override void OnDestroy()
    {
        SVGameNotifications.UITimerUpdate -= new System.Action(SVGameNotifications_UITimerUpdate);
        base.OnDestroy();
    }
}
