/// <summary>
/// Removes the world arrow and completes on start; force-completing also removes it, so a skipped
/// action still clears the arrow.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class HideWorldArrowAction : SVProtoActionController
{
	public HideWorldArrowAction(SVProtoAction data) : base(data){}

	public override void Start()
	{
		BouncyArrow.RemoveArrow();
		_isComplete = true;
	}

	public override void ForceComplete()
	{
		base.ForceComplete();
		BouncyArrow.RemoveArrow();
	}
}
