using UnityEngine;

/// <summary>
/// A cruise visitor standing on the board: the slot it shows and the node it stands on. A tap on it
/// opens its request.
/// </summary>
public class VisitorGameboardViewModel : SVTouchBehavior
{
	/// <summary>The layout of a visitor's request.</summary>
	public const string RequestDialog = "UI-Prefabs-F2M/CruiseShip/CruiseShip_VisitorRequest";

	public VisitorSlotModel Model { get; private set; }

	public VisitorSpawnNode Node { get; private set; }

	public void Initialize(object data, VisitorSpawnNode node, VisitorSlotModel model)
	{
		Node = node;
		Model = model;
	}

	public override bool OnTouch(SVGestureEvent gesture)
	{
		if (SVGameManager.VisitMode || !(gesture is SVTapEvent) || Model == null)
		{
			return false;
		}
		SVUIManager.Instance.OpenDialogByName(RequestDialog).GetComponent<VisitorRequestViewModel>().Initialize(null, Model);
		return true;
	}
}
