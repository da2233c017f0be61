using UnityEngine;

/// <summary>
/// Visits to a neighbour's farm asked for from the social screens (the club chat's visit button).
/// The visit starts a frame later, once the dialogs that asked for it have closed; the neighbours'
/// farms are not part of this fragment, so the visit goes as far as the game's tracking of it.
/// </summary>
public class NeighborVisitManager
{
	public static readonly NeighborVisitManager Instance = new NeighborVisitManager();

	/// <summary>Visits the friend's farm once the dialogs have closed; source says where it was asked for.</summary>
	public void DelayedVisit(Friend friend, string source)
	{
		if (friend == null || SVUIManager.Instance == null)
		{
			return;
		}
		SVUIManager.Instance.PerformActionWithDelay(0f, delegate
		{
			StatManager.Instance.TrackCount("game_actions", "neighbor_visit", source, friend.PlayerID, 1);
		});
	}
}
