using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Legacy.Wellezo.Dravalin;
using Wellezo.Dravalin.Services.Zoom;

/// <summary>
/// The game's wrapper over the maker's messaging connection: connected at start (and again when
/// the game goes back online) as the player's conversation id, it hands on the notices the
/// messaging server pushes, joins and leaves conversations, fetches their history and sends
/// messages to them.
/// </summary>
public class SVZoomClient : MonoBehaviour
{
	public delegate void OnMsgRecvedCallback(string fromId, string message);

	public delegate void OnDisconnectCallback();

	public static SVZoomClient Instance { get; private set; }

	public event OnMsgRecvedCallback MessageReceived;

	public event OnDisconnectCallback Disconnected;

	private GameServerStandIn.Chat _chat;
	private string _userId;

	/// <summary>Where the messaging server is.</summary>
	public ZoomSettings Settings { get; private set; }

	public bool IsConnected
	{
		get { return _chat != null; }
	}

	private void Awake()
	{
		Instance = this;
		SVConversationInfo.ClearAll();
		SVStartupManager.AddInitializer(new SVInitializerCoroutine(StartupInitializer));
	}

	private IEnumerator StartupInitializer()
	{
		Settings = new ZoomSettings(WellezoConstants.AppId, WellezoConstants.ZoomHost);
		NetStatus.ConnectionEvent += OnConnectionEvent;
		Connect();
		yield break;
	}

	private void OnDestroy()
	{
		NetStatus.ConnectionEvent -= OnConnectionEvent;
		Disconnect();
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private void OnConnectionEvent(bool online)
	{
		if (online)
		{
			Connect();
		}
		else if (IsConnected)
		{
			Disconnect();
			Disconnected?.Invoke();
		}
	}

	private void Connect()
	{
		if (IsConnected || !NetStatus.IsOnline())
		{
			return;
		}
		_userId = SVConversationManager.ConversationCompatibleUserId;
		_chat = SVGameManager.Instance.Server.Chat;
		_chat.Pushed += OnPushed;
	}

	private void Disconnect()
	{
		if (_chat != null)
		{
			_chat.Pushed -= OnPushed;
			_chat = null;
		}
	}

	private void OnPushed(string toId, string fromId, string notice)
	{
		if (toId == _userId)
		{
			MessageReceived?.Invoke(fromId, notice);
		}
	}

	/// <summary>Joins the conversation (or leaves it), so that its new messages are (or stop being) pushed here.</summary>
	public bool Join(string conversationId, bool join)
	{
		if (IsConnected)
		{
			_chat.Join(_userId, conversationId, join);
		}
		return IsConnected;
	}

	/// <summary>The conversation's last messages, oldest first, as the server sends them; null when not connected.</summary>
	public List<string> FetchHistory(string conversationId, int count)
	{
		if (!IsConnected)
		{
			return null;
		}
		IList<GameServerStandIn.ChatMessage> messages = _chat.Messages(conversationId);
		return messages.Skip(System.Math.Max(0, messages.Count - count)).Select(GameServerStandIn.Chat.Json).ToList();
	}

	/// <summary>Sends the message's fields to the conversation; false when not connected.</summary>
	public bool Send(string conversationId, Dictionary<string, object> body)
	{
		if (IsConnected)
		{
			_chat.Post(_userId, conversationId, body);
		}
		return IsConnected;
	}

	/// <summary>
	/// Adds a service's client (the auction service's, for one) to the connection, so that the
	/// notices the service pushes to its channel come here; the flag is whether the client may miss
	/// notices sent while it is offline (kept for the caller, the channel does not replay them).
	/// </summary>
	public bool AddFriend(string clientName, bool persistent)
	{
		return Join(clientName, true);
	}

	public bool RemoveFriend(string clientName)
	{
		return Join(clientName, false);
	}
}
