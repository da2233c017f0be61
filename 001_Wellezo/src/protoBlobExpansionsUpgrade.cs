/*
 * Walks every mapping, and for each key that LandExpansionManager reports as purchased, logs the
 * pair and unlocks the expansions for the value through UnlockExpansionsForPOI. Adds up the counts
 * those calls return and reports the total as a single stat.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

[ProtoContract()]
public class ProtoBlobExpansionsUpgrade
{
	[ProtoMember(1, IsRequired = false)] public Dictionary<string, string> mappings;
	
	public void perform()
	{
		int count = 0;
		foreach (KeyValuePair<string, string> mapping in mappings)
		{
			if (LandExpansionManager.Instance.IsPurchased(mapping.Key))
			{
				SVDebugLog.SplunkLog("ProtoBlobExpansionsUpgrade.perform mapping.Key=" + mapping.Key + " mapping.Value=" + mapping.Value);
				int c = LandExpansionManager.Instance.UnlockExpansionsForPOI(mapping.Value);
				count += c;
			}
		}
		
		// Sent once after the loop, even when count is 0.
		StatManager.Instance.TrackCount("performance", "gameboard_change", "expansions_granted", count);
	}	
}
