using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The friend selector: lists the player's friends that can be asked to something (here, to join
/// the player's club). It sends no invite.
/// </summary>
public class MFSMainDialog : MonoBehaviour
{
	/// <summary>The friends shown, by player id: those not in the player's club.</summary>
	public List<string> Candidates { get; private set; }

	/// <summary>Opens the selector on the friends who could join the player's club.</summary>
	public static MFSMainDialog ShowAllianceInviteMFS()
	{
		MFSMainDialog dialog = SVUIManager.Instance.OpenCustomDialog<MFSMainDialog>();
		AllianceInfo alliance = AllianceManager.CurrentAlliance;
		if (dialog != null && alliance != null)
		{
			dialog.Candidates = SVGameManager.Instance.Server.Social.FriendsOf(SVGameManager.PlayerIDString).Where(pid => alliance.GetMemberByPid(pid) == null).ToList();
		}
		return dialog;
	}
}
