using UnityEngine;

/// <summary>
/// The view model of the leaderboard event's orders tab. It shows the event's order board
/// ("&lt;event id&gt;_orderboard"): an offer slot (a copy of offerCellPrefab under offerGrid) for
/// each of the board's slots, whose delivered orders grant the event's points.
/// </summary>
public class LeaderboardEventV2_OrderTabViewModel : ViewModelBase
{
	public UIGrid offerGrid;
	public GameObject offerCellPrefab;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		LeaderboardEventV2Manager.EventContext eventContext = models.Length > 0 ? models[0] as LeaderboardEventV2Manager.EventContext : null;
		base.Initialize(parent, models);
		if (eventContext != null && offerGrid != null && offerCellPrefab != null)
		{
			string orderboardId = eventContext.ID + "_orderboard";
			for (int i = 0; OrderboardManager.Instance.GetSlot(orderboardId, i) != null; i++)
			{
				NGUITools.AddChild(offerGrid.gameObject, offerCellPrefab).GetComponent<LeaderboardEventV2_OfferSlotViewModel>().Initialize(this, orderboardId, i);
			}
			offerGrid.Reposition();
		}
	}
}
