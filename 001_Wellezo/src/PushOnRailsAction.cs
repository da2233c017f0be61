/// <summary>
/// On Start, removes the bouncy arrow, activates the forced quest flow state, then completes
/// immediately.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class PushOnRailsAction : SVProtoActionController
{
    public PushOnRailsAction(SVProtoAction data) : base(data)
    {
    }

    public override void Start()
    {
		BouncyArrow.RemoveArrow();		
		ForcedQuestFlowState.activateState();		
		_isComplete = true;	
	}
}
