using UnityEngine;

/// <summary>
/// The badge over the chat tab: while it listens, it shows how many club chat messages the
/// player has not read, and hides at none.
/// </summary>
public class AllianceChatAlertBadge : MonoBehaviour
{
	public UILabel countLabel;
	public GameObject badge;

	private bool _listening;

	/// <summary>The unread messages the badge shows; 0 while it does not listen.</summary>
	public int Count
	{
		get { return _listening ? AllianceChatManager.GetNewMessageCount(AllianceChatConversationType.Chat) : 0; }
	}

	/// <summary>Starts (or stops) showing the unread chat messages.</summary>
	public void ListenForChatChanges(bool listen)
	{
		AllianceChatController.ConversationChanged -= OnConversationChanged;
		_listening = listen;
		if (listen)
		{
			AllianceChatController.ConversationChanged += OnConversationChanged;
		}
		Show();
	}

	private void OnConversationChanged(AllianceChatConversationType type)
	{
		Show();
	}

	private void Show()
	{
		if (this == null)
		{
			return;
		}
		if (countLabel != null)
		{
			countLabel.text = Count.ToString();
		}
		if (badge != null)
		{
			badge.SetActive(Count > 0);
		}
	}

	private void OnDestroy()
	{
		AllianceChatController.ConversationChanged -= OnConversationChanged;
	}
}
