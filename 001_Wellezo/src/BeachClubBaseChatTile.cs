/// <summary>
/// A tile of the club chat panel that shows one message: made by the panel with the message as
/// its model.
/// </summary>
public class BeachClubBaseChatTile : ViewModelBase
{
	protected AllianceChatMessage _message;
	protected BeachClubChatContents _parentChatPanel;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		_parentChatPanel = parent as BeachClubChatContents;
		if (models != null && models.Length > 0 && models[0] is AllianceChatMessage)
		{
			SetMessage(models[0] as AllianceChatMessage);
		}
	}

	protected virtual void SetMessage(AllianceChatMessage message)
	{
		_message = message;
		NotifyAllPropertiesChanged();
	}

	public AllianceChatMessage Message
	{
		get { return _message; }
	}

	/// <summary>The text the tile shows.</summary>
	public virtual string MessageText
	{
		get { return _message != null ? _message.Text : string.Empty; }
	}

	public string PlayerName
	{
		get { return _message != null ? _message.PlayerName : string.Empty; }
	}

	/// <summary>Whether this player sent the message.</summary>
	public bool FromSelf
	{
		get { return _message != null && _message.FromMyself; }
	}
}
