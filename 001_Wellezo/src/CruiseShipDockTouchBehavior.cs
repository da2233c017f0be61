using System.Linq;

/// <summary>
/// A tap on the cruise dock: without the feature it shows the cruise's lock; while the ship sails
/// in it starts the intro, as the HUD button does; otherwise it opens the screen the dock's view
/// model names (a message card through the card dialog).
/// </summary>
public class CruiseShipDockTouchBehavior : SVTouchBehavior
{
	public override bool OnTouch(SVGestureEvent gesture)
	{
		CruiseShipGameboardViewModel dock = GetComponent<CruiseShipGameboardViewModel>();
		if (SVGameManager.VisitMode || !(gesture is SVTapEvent) || dock == null || CruiseShipManager.Instance == null)
		{
			return false;
		}
		if (!CruiseShipManager.IsFeatureEnabled())
		{
			dock.OpenLockedDialog();
			return true;
		}
		if (CruiseShipManager.Instance.GetState() is CruiseShipIntroState)
		{
			dock.NotifyStartIntro();
			return true;
		}
		string dialog = dock.DialogToOpen;
		if (string.IsNullOrEmpty(dialog))
		{
			return true;
		}
		ProtoMotd card = SVProtoDatabase.GetDataByType<ProtoMotd>(true).Values.FirstOrDefault(m => m.prefab == dialog);
		if (card != null)
		{
			MotdMainDialog.OpenCustomMotd(card, false, false, false);
		}
		else
		{
			SVUIManager.Instance.OpenDialogByName(dialog);
		}
		return true;
	}
}
