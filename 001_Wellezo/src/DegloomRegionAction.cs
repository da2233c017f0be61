/// <summary>
/// Parses a hero name and two boolean flags from the action's parameters. Start marks the action
/// complete only when a LandExpansionManager instance exists; otherwise it stays incomplete.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class DegloomRegionAction : SVProtoActionController
{
	public string heroName;
	public bool degloom;
	public bool depollute;
	
    public DegloomRegionAction(SVProtoAction data) : base(data)
    {
    	heroName = data.param1;
    	degloom = GetBool(data.param2);
    	depollute = GetBool(data.param3);
    }

    public override void Start()
    {
    	LandExpansionManager lme = LandExpansionManager.Instance;
    
    	if (lme != null)
    	{
    		_isComplete = true;    	
    	}
    }
}
