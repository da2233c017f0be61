/// <summary>
/// Plays a FarmState found under a named object against a named target and completes when the state
/// stops playing. Start looks up both objects, gets or adds FarmStateParams, and calls OnEnter.
/// Update then completes once IsPlaying returns false. A missing state object or FarmState ends the
/// action immediately.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class PlayFarmStateAction : SVProtoActionController
{
    public string stateObjectName;
    public string targetObjectName;

    FarmState state;
    FarmStateParams stateParams;
    UnityEngine.GameObject stateObj;
    UnityEngine.GameObject target;

	public PlayFarmStateAction(SVProtoAction data) : base(data)
	{
        stateObjectName = data.param1;
        targetObjectName = data.param2;
    }

    public override void Start()
    {
        // The target may be null; it is passed as is to OnEnter and IsPlaying.
        target = GameActionUtils.FindObjectByName(targetObjectName);
        stateObj = GameActionUtils.FindObjectByName(stateObjectName);
        if (stateObj == null)
        {
            _isComplete = true;
            return;
        }
        stateParams = stateObj.GetComponentInChildren<FarmStateParams>();

        if(stateParams == null)
        {
            // Ensures OnEnter and IsPlaying always receive a params component; it is added to the
            // state object itself, even though the search covered its children.
            stateParams = stateObj.AddComponent<FarmStateParams>();
        }

        state = stateObj.GetComponentInChildren<FarmState>();

        if (state != null)
        {
            state.OnEnter(stateParams, stateObj, target);
        }
        else
        {
            _isComplete = true;
        }
    }

    public override void Update()
    {
        // Covers the early exits in Start, where state stays null.
        if (state == null)
        {
            _isComplete = true;
        }
        else if (!state.IsPlaying(stateParams, stateObj, target))
        {
            _isComplete = true;
        }
    }
}
