/// <summary>
/// Does nothing except complete as soon as it starts.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class PopOnRailsAction : SVProtoActionController
{
	public PopOnRailsAction(SVProtoAction data) : base(data)
	{
	}
	
	public override void Start()
	{
			_isComplete = true;
	}
}
