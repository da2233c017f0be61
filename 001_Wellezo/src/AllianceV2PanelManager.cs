using UnityEngine;

/// <summary>The co-op screen that holds the alliance panels: the player's club, which the panels show against.</summary>
public class AllianceV2PanelManager : MonoBehaviour
{
	/// <summary>The player's club, or null.</summary>
	public AllianceInfo Alliance
	{
		get { return AllianceManager.CurrentAlliance; }
	}
}
