using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.ZMiniJSON;

/// <summary>
/// A conversation on the messaging server (a club's chat): the messages received in it since it
/// was joined, with its history, and the messages sent to it. One per conversation id.
/// </summary>
public class SVConversationInfo
{
	private static readonly Dictionary<string, SVConversationInfo> s_conversations = new Dictionary<string, SVConversationInfo>();

	public string ConversationID { get; private set; }

	/// <summary>The messages received, oldest first.</summary>
	public readonly List<SVConversationMessage> ReceivedMessages = new List<SVConversationMessage>();

	/// <summary>Whether the conversation is joined, so that its new messages arrive.</summary>
	public bool Subscribed { get; private set; }

	/// <summary>Raised for each message received.</summary>
	public event Action<SVConversationMessage> MessageReceived;

	private SVConversationInfo(string conversationId)
	{
		ConversationID = conversationId;
	}

	/// <summary>The conversation of that id.</summary>
	public static SVConversationInfo Get(string conversationId)
	{
		SVConversationInfo info;
		if (!s_conversations.TryGetValue(conversationId, out info))
		{
			s_conversations[conversationId] = info = new SVConversationInfo(conversationId);
		}
		return info;
	}

	/// <summary>Forgets every conversation, as a new messaging connection starts with none.</summary>
	public static void ClearAll()
	{
		s_conversations.Clear();
	}

	/// <summary>A message the messaging server pushed, for the conversation it belongs to if it is joined.</summary>
	public static void ZoomMessageReceived(SVConversationMessage message)
	{
		SVConversationInfo info;
		if (s_conversations.TryGetValue(message.ConversationID, out info) && info.Subscribed)
		{
			info.Add(message);
		}
	}

	private readonly HashSet<string> _hiddenSenders = new HashSet<string>();

	/// <summary>Whether this player hides the messages of that sender.</summary>
	public bool ArePlayerIdMessagesHidden(string playerId)
	{
		return _hiddenSenders.Contains(playerId);
	}

	/// <summary>Hides the sender's messages: those received go and new ones are not kept.</summary>
	public void HideMessagesByTheSender(string playerId, Action<bool> callback)
	{
		_hiddenSenders.Add(playerId);
		ReceivedMessages.RemoveAll(m => m.FromId == playerId);
		callback?.Invoke(true);
	}

	public void UnhideMessagesByTheSender(string playerId, Action<bool> callback)
	{
		callback?.Invoke(_hiddenSenders.Remove(playerId));
	}

	private void Add(SVConversationMessage message)
	{
		if (_hiddenSenders.Contains(message.FromId) || ReceivedMessages.Any(m => m.MessageID == message.MessageID))
		{
			return;
		}
		ReceivedMessages.Add(message);
		MessageReceived?.Invoke(message);
	}

	/// <summary>
	/// Joins the conversation and fetches its last count messages (those after the given one
	/// only); the callback says whether the messaging connection was there.
	/// </summary>
	public void JoinAndFetchHistory(SVConversationMessage after, int count, Action<bool> callback)
	{
		SVZoomClient zoom = SVZoomClient.Instance;
		List<string> history = zoom != null && zoom.Join(ConversationID, true) ? zoom.FetchHistory(ConversationID, count) : null;
		Subscribed = history != null;
		if (history != null)
		{
			foreach (string json in history)
			{
				SVConversationMessage message = SVConversationMessage.FromZoomJSON(Json.Deserialize(json) as Dictionary<string, object>);
				if (message != null && (after == null || message.MessageID > after.MessageID))
				{
					Add(message);
				}
			}
		}
		callback?.Invoke(Subscribed);
	}

	/// <summary>Leaves the conversation; with clearMessages, forgets the messages received.</summary>
	public void Unsubscribe(bool clearMessages)
	{
		if (SVZoomClient.Instance != null)
		{
			SVZoomClient.Instance.Join(ConversationID, false);
		}
		Subscribed = false;
		if (clearMessages)
		{
			ReceivedMessages.Clear();
		}
	}

	/// <summary>Sends the message's fields to the conversation; false when there is no messaging connection.</summary>
	public bool Send(Dictionary<string, object> body)
	{
		return SVZoomClient.Instance != null && SVZoomClient.Instance.Send(ConversationID, body);
	}
}
