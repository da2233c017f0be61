/*
 * Handles the join button: closes every open dialog, then opens a BeachClubDialog and initializes
 * it with nulls.
 */
using UnityEngine;

public class WholesalerClubInfoDialog : MonoBehaviour
{
	#region methods

	/// <summary>
	/// Joins the club clicked.
	/// </summary>
	public void JoinClubClicked()
	{
		SVUIManager.Instance.CloseAllDialogs();

		BeachClubDialog beachClubDialog = SVUIManager.Instance.OpenCustomDialog<BeachClubDialog>();

		if (beachClubDialog != null)
		{
			beachClubDialog.Initialize(null, null);
		}
	}

	#endregion methods
}
