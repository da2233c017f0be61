/*
 * Fills a fixed set of alliance cards from an array, pairing them by index and subscribing the
 * join callback; extra entries on either side are ignored.
 */
using UnityEngine;
using System;

public class AllianceV2ChooseCoop : MonoBehaviour
{
	public AllianceV2AllianceCard[] Alliances;
	
	public void Setup(AllianceInfo[] alliances, Action<AllianceV2AllianceCard> OnJoinClicked)
	{
		if(alliances == null || Alliances == null)
		{
			return;
		}
		
		for(int i=0; i < alliances.Length && i < Alliances.Length; i++)
		{
			AllianceV2AllianceCard allianceCard = Alliances[i];
			allianceCard.CurrentSortType = AllianceV2AllianceCard.SortType.ACHIEVEMENTS;
			allianceCard.AllianceInfo = alliances[i] as AllianceInfo;	
			allianceCard.JoinClicked += OnJoinClicked;
		}
	}
}
