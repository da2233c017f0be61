using System;
using UnityEngine;

/// <summary>
/// A card that shows one club, sorted by the value it shows, with a join button that tells its
/// listeners the player picked the club.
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

	public event Action<AllianceV2AllianceCard> JoinClicked;

	/// <summary>The join button's tap.</summary>
	public void OnJoinClicked()
	{
		JoinClicked?.Invoke(this);
	}
}
