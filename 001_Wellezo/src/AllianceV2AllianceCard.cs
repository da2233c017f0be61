using System;
using UnityEngine;

/// <summary>
/// A card that shows one club, sorted by the value it shows, with a join button (when it offers
/// one), its details and its options, each of which tells the card's listeners.
/// </summary>
public class AllianceV2AllianceCard : MonoBehaviour
{
	public enum SortType
	{
		ACHIEVEMENTS,
	}

	public SortType CurrentSortType;

	/// <summary>The club the card shows.</summary>
	public AllianceInfo AllianceInfo { get; set; }

	/// <summary>Whether the card offers to join the club.</summary>
	public bool ShowJoinButton { get; set; }

	/// <summary>The panel's area that drags scroll the list, the card's included.</summary>
	public GameObject ScrollableHitZone { get; private set; }

	public event Action<AllianceV2AllianceCard> JoinClicked;
	public event Action<AllianceV2AllianceCard> MoreInfoClicked;
	public event AllianceV2ReportAllianceHandler MoreOptionsClicked;

	public void SetScrollableHitZone(GameObject hitZone)
	{
		ScrollableHitZone = hitZone;
	}

	/// <summary>The join button's tap.</summary>
	public void OnJoinClicked()
	{
		if (ShowJoinButton)
		{
			JoinClicked?.Invoke(this);
		}
	}

	/// <summary>The card's tap: the club's details.</summary>
	public void OnMoreInfoClicked()
	{
		MoreInfoClicked?.Invoke(this);
	}

	/// <summary>The options button's tap (report the club).</summary>
	public void OnMoreOptionsClicked(Transform buttonTransform)
	{
		MoreOptionsClicked?.Invoke(this, AllianceInfo, buttonTransform);
	}
}
