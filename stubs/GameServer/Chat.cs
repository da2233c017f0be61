// Stand-in for the maker's messaging (chat) server: the server is not rebuilt. It keeps each
// conversation's messages (sender, body, time) and who has joined it, and pushes every new message
// to the connections of the players that joined, as the server's "conversation" notice.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServerStandIn
{
	/// <summary>One message, as the chat server keeps it.</summary>
	public class ChatMessage
	{
		public string ConversationId;
		public long MessageId;
		public string FromId;
		public long CreationTime;
		/// <summary>The message's fields as the sender sent them.</summary>
		public Dictionary<string, object> Body;
	}

	public class Chat
	{
		public const string NoticePrefix = "idarwin from:conversation msg:";
		readonly GameServer _server;
		readonly Dictionary<string, List<ChatMessage>> _messages = new Dictionary<string, List<ChatMessage>>();
		readonly Dictionary<string, HashSet<string>> _members = new Dictionary<string, HashSet<string>>();
		long _lastId;

		public Chat(GameServer server)
		{
			_server = server;
		}

		/// <summary>Raised to push a notice to a player's connection: player id, sender id, notice text.</summary>
		public event Action<string, string, string> Pushed;

		public IList<ChatMessage> Messages(string conversationId)
		{
			return _messages.TryGetValue(conversationId, out List<ChatMessage> list) ? list : new List<ChatMessage>();
		}

		/// <summary>The player joins the conversation (or leaves it) and so gets (or stops getting) its new messages.</summary>
		public void Join(string playerId, string conversationId, bool join = true)
		{
			if (!_members.TryGetValue(conversationId, out HashSet<string> set)) _members[conversationId] = set = new HashSet<string>();
			if (join) set.Add(playerId); else set.Remove(playerId);
		}

		/// <summary>Keeps the player's message and pushes it to everyone who joined the conversation.</summary>
		public ChatMessage Post(string playerId, string conversationId, Dictionary<string, object> body)
		{
			var message = new ChatMessage { ConversationId = conversationId, MessageId = ++_lastId, FromId = playerId, CreationTime = _server.Now, Body = body };
			if (!_messages.TryGetValue(conversationId, out List<ChatMessage> list)) _messages[conversationId] = list = new List<ChatMessage>();
			list.Add(message);
			string notice = NoticePrefix + Json(message);
			if (_members.TryGetValue(conversationId, out HashSet<string> members))
			{
				foreach (string member in members.ToList()) Pushed?.Invoke(member, playerId, notice);
			}
			return message;
		}

		/// <summary>The message as the server sends it.</summary>
		public static string Json(ChatMessage message)
		{
			return JsonSerializer.Serialize(new Dictionary<string, object>
			{
				{ "conversationId", message.ConversationId }, { "messageId", message.MessageId }, { "from", message.FromId },
				{ "creationTime", message.CreationTime }, { "body", message.Body }
			});
		}
	}
}
