using System;
using System.Collections.Generic;

/// <summary>A message of a conversation, as the messaging server sends it: who sent it when, and its fields.</summary>
public class SVConversationMessage
{
	public enum MessageVisibility
	{
		Normal,
		UserHidden,
		UserBlocked,
		MessageHidden,
		MessageBlocked,
	}

	public string ConversationID { get; private set; }
	public long MessageID { get; private set; }
	public string FromId { get; private set; }

	/// <summary>When the server got the message, in unix seconds.</summary>
	public double CreationTime { get; private set; }

	/// <summary>The message's fields as its sender sent them.</summary>
	public Dictionary<string, object> Body { get; private set; }

	/// <summary>Whether the player sees the message, or hid its sender.</summary>
	public MessageVisibility Visibility { get; set; }

	/// <summary>Reads the message from the server's JSON; null when it is not a message.</summary>
	public static SVConversationMessage FromZoomJSON(Dictionary<string, object> json)
	{
		if (json == null || !json.ContainsKey("conversationId") || !json.ContainsKey("messageId"))
		{
			return null;
		}
		return new SVConversationMessage
		{
			ConversationID = Convert.ToString(json["conversationId"]),
			MessageID = Convert.ToInt64(json["messageId"]),
			FromId = json.GetOrDefault<object>("from", string.Empty).ToString(),
			CreationTime = Convert.ToDouble(json.GetOrDefault<object>("creationTime", 0)),
			Body = json.GetOrDefault<object>("body", null) as Dictionary<string, object> ?? new Dictionary<string, object>()
		};
	}
}
