using UnityEngine;

/// <summary>A board object that opens its dialog when tapped (not while visiting another farm).</summary>
public class OpenDialogOnTap : SVTouchBehavior
{
	public SVDialog UIPrefab;

	public override bool OnTouch(SVGestureEvent gesture)
	{
		if (SVGameManager.VisitMode || !(gesture is SVTapEvent) || UIPrefab == null)
		{
			return false;
		}
		SVUIManager.Instance.OpenDialog(UIPrefab, -1);
		return true;
	}
}
