using System;
using System.Collections.Generic;

/// <summary>
/// A message of a club's chat: its type ("chat" for what members write, or a notice such as a
/// help request), text, and the sender's name, level and role when they sent it.
/// </summary>
public class AllianceChatMessage
{
	private readonly SVConversationMessage _message;

	/// <summary>The fields the message is sent with.</summary>
	public Dictionary<string, object> Body { get; private set; }

	/// <summary>A message of the type for this player to send.</summary>
	public AllianceChatMessage(string type)
	{
		Body = new Dictionary<string, object> { { "type", type } };
	}

	/// <summary>A message as the conversation received it.</summary>
	public AllianceChatMessage(SVConversationMessage message)
	{
		_message = message;
		Body = message.Body;
	}

	public SVConversationMessage ConversationMessage
	{
		get { return _message; }
	}

	public string Type
	{
		get { return Body.GetOrDefault("type", "chat"); }
	}

	public string Text
	{
		get { return Body.GetOrDefault("text", string.Empty); }
		set { Body["text"] = value; }
	}

	public string FromPlayerId
	{
		get { return _message != null ? _message.FromId : SVGameManager.PlayerIDString; }
	}

	public bool FromMyself
	{
		get { return FromPlayerId == SVGameManager.PlayerIDString; }
	}

	public string PlayerName
	{
		get { return Body.GetOrDefault("playerName", string.Empty); }
	}

	public int Level
	{
		get { return Convert.ToInt32(Body.GetOrDefault<object>("level", 0)); }
	}

	/// <summary>Whether customer service sent it.</summary>
	public bool FromCS
	{
		get { return Convert.ToBoolean(Body.GetOrDefault<object>("fromCS", false)); }
	}

	public bool IsLeader
	{
		get { return Body.GetOrDefault("role", string.Empty) == AllianceMemberInfo.RoleLeader; }
	}

	public bool IsModerator
	{
		get { return Body.GetOrDefault("role", string.Empty) == AllianceMemberInfo.RoleModerator; }
	}

	public SVConversationMessage.MessageVisibility Visibility
	{
		get { return _message != null ? _message.Visibility : SVConversationMessage.MessageVisibility.Normal; }
	}
}
