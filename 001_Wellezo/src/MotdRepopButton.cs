/// <summary>
/// A HUD button that opens its message-of-the-day card again.
/// </summary>
public class MotdRepopButton : ViewModelBase
{
	/// <summary>The id of the ProtoMotd the button opens.</summary>
	public string motdId;

	private void Start()
	{
		Initialize(null);
	}

	public virtual void OnClick()
	{
		MotdMainDialog.OpenCustomMotd(SVProtoDatabase.GetDataByTypeAndId<ProtoMotd>(motdId), false, true, false);
	}
}
