/*
 * Backs an info tab for a leaderboard event. Initialize stores the event context passed as its
 * single model, and Start subscribes to the UI timer notification. Each tick raises
 * property-changed for the seconds-left and cooldown properties so that bound views re-read them.
 * Stage dates come from looking up each stage's leaderboard in the proto database, and OnDestroy
 * removes the timer subscription.
 */
using System.Collections.Generic;
using SVGame.EditorCommon;

public class LeaderboardEventV2_InfoTabViewModel : ViewModelBase
{
    #region Private data

    private const int REQUIRED_ARGUMENT_COUNT = 1;

    private LeaderboardEventV2Manager.EventContext _eventContext;
    private LeaderboardStagesManager stageManager;

    #endregion


    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public LeaderboardEventV2_InfoTabViewModel(){}

    #endregion


    #region ViewModelBase implementation

    /// <summary>
    /// Rejects the call unless exactly one model of type EventContext is given. On rejection it
    /// logs and leaves _eventContext null, which makes isChallengeCoolDown report false.
    /// </summary>
    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);

        // Check args.
        if (models.Length != REQUIRED_ARGUMENT_COUNT || !(models[0] is LeaderboardEventV2Manager.EventContext))
        {
            LogError(string.Format("Expecting {0} arguments: [LeaderboardEventV2Manager.EventContext]", REQUIRED_ARGUMENT_COUNT));
            return;
        }

        _eventContext = models[0] as LeaderboardEventV2Manager.EventContext;
    }
    
    /// <summary>
    /// Subscription happens here rather than in Initialize, so timer updates reach the tab only
    /// after Start.
    /// </summary>
    public void Start()
    {
        SubscribeToEvents();
    }

    public override void SubscribeToEvents()
    {
        SVGameNotifications.UITimerUpdate += OnUITimerUpdated;
    }

    public override void UnsubscribeFromEvents()
    {
        SVGameNotifications.UITimerUpdate -= OnUITimerUpdated;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnsubscribeFromEvents();
    }
    #endregion


    #region Event handler

    /// <summary>
    /// The names passed here must match the property names exactly, or bound views will not
    /// refresh.
    /// </summary>
    void OnUITimerUpdated()
    {
        NotifyPropertyChanged("getSecondsLeft");
        NotifyPropertyChanged("isChallengeCoolDown");
    }
    #endregion

    #region Properties
    public long getSecondsLeft
    {
        get
        {
            return 0;
        }
    }

    public bool zeroSecondsLeft
    {
        get
        {
            return getSecondsLeft == 0;
        }
    }

    public bool isChallengeCoolDown
    {
        get
        {
            if(_eventContext != null)
            {
                // Compares the state name reported for this event's ID with the cooldown state
                // class name, so renaming that class changes the result.
                return EventV2Manager.Instance.GetEventStateName(_eventContext.ID) == typeof(LeaderboardEventV2CoolDownState).Name;
            }
            return false;
        }
    }


    /// <summary>
    /// Returns one entry per stage in leaderboardStages order, using 0 as the EvaluateOrDefault
    /// fallback; three stages give a three-element array.
    /// </summary>
    public long[] getStageStartDates
    {
        get
        {
            ProtoLeaderboardEventV2 v2 = _eventContext.ProtoEventV2 as ProtoLeaderboardEventV2;
            var arr = v2.leaderboardStages;

            var res = new List<long>(arr.Length);

            for (int i = 0; i < arr.Length; i++)
            {
                var stage = arr[i];
                var leaderboard = SVProtoDatabase.GetDataByTypeAndId<ProtoLeaderboard>(stage.leaderboardId);

                res.Add(leaderboard.startTime.EvaluateOrDefault(0));
            }

            return res.ToArray();
        }
    }

    /// <summary>
    /// Mirrors getStageStartDates, reading each leaderboard's endTime, so both arrays line up with
    /// the stages index by index.
    /// </summary>
    public long[] getStageEndDates
    {
        get
        {
            ProtoLeaderboardEventV2 v2 = _eventContext.ProtoEventV2 as ProtoLeaderboardEventV2;
            var arr = v2.leaderboardStages;

            var res = new List<long>(arr.Length);

            for (int i = 0; i < arr.Length; i++)
            {
                var stage = arr[i];
                var leaderboard = SVProtoDatabase.GetDataByTypeAndId<ProtoLeaderboard>(stage.leaderboardId);

                res.Add(leaderboard.endTime.EvaluateOrDefault(0));
            }

            return res.ToArray();
        }
    }


    #endregion

}
