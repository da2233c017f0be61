/// <summary>
/// Opens the community dialog and, once the dialog reports that it has started, selects its boost
/// collection tab and completes. If the dialog cannot be opened, the action completes at once.
/// </summary>
[PreserveAttribute (AllMembers = true)]
public class OpenBoostCollectionAction : SVProtoActionController
{
	public OpenBoostCollectionAction (SVProtoAction data) : base(data)
	{ }

	public override void Start()
	{
		CommunityDialog dialog = SVUIManager.Instance.OpenCustomDialog<CommunityDialog>();
		if (dialog != null)
		{
			CommunityDialog.OnCommunityDialogStarted += BoostCollectionTabSelect;
		}
		else
		{
			_isComplete = true;
		}
	}
	
	private void BoostCollectionTabSelect()
	{
		_isComplete = true;
		//if it's loaded, select the boost collection button (should select the My Boosts tab button).
		if (CommunityDialog.Instance != null && CommunityDialog.Instance.BoostCollectionTab != null)
		{
			CommunityDialog.Instance.BoostCollectionTab.Select();
		}
		// Unsubscribing here makes the handler run only once for each opening.
		CommunityDialog.OnCommunityDialogStarted -= BoostCollectionTabSelect;
	}
}
