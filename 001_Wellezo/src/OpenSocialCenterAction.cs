/*
 * Sets the default tab named by param1 on the community dialog prefab, then queues or opens that
 * prefab.
 */
using System;
using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

[PreserveAttribute (AllMembers = true)]
public class OpenSocialCenterAction : SVProtoActionController
{
	public string tabId;

	public OpenSocialCenterAction (SVProtoAction data) : base(data)
	{
		tabId = data.param1;
	}

	public override void Start()
	{
		// Without connectivity, only a toaster is shown and _isComplete stays false. It also stays
		// false if the prefab has no CommunityDialog.
		if (!SocialManager.FastConnectivityCheck())
		{
            ToasterHelper.ShowMDSToaster(5.0f, null);
			return;
		}
		SVDialog dialogPrefab = SVUIManager.Instance.GetCustomDialogPrefab<CommunityDialog>();
		CommunityDialog commDlg = dialogPrefab.GetComponent<CommunityDialog>();
		if (commDlg != null)
		{
			commDlg.SetDefaultTab(tabId);
			SVUIManager.Instance.QueueOrOpenDialog(dialogPrefab, true, null, null);
			_isComplete = true;
		}
	}
}
