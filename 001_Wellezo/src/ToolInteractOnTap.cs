/// <summary>
/// A board object whose tap takes out the tool that its ObjectToolInteractStage is used with (not
/// while visiting another farm).
/// </summary>
public class ToolInteractOnTap : SVTouchBehavior
{
	public override bool OnTouch(SVGestureEvent gesture)
	{
		ObjectToolInteractStage stage = GetComponent<ObjectToolInteractStage>();
		if (SVGameManager.VisitMode || !(gesture is SVTapEvent) || stage == null)
		{
			return false;
		}
		stage.ShowTool();
		return true;
	}
}
