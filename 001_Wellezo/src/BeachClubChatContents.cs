using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The club chat panel: it joins the player's club chat, shows each message as a tile (a chat
/// tile for what members write, a help tile for help requests when it has one, which a help
/// answer marks answered) and sends what the player writes and their helping hands.
/// </summary>
public class BeachClubChatContents : AllianceChatPanel
{
	public GameObject ChatGrid;
	public GameObject ChatTilePrefab;
	public GameObject HelpTilePrefab;

	private readonly AllianceChatController _controller = new AllianceChatController(AllianceChatConversationType.Chat);
	private readonly List<BeachClubBaseChatTile> _tiles = new List<BeachClubBaseChatTile>();
	private SVSingleConversationMessageCursor _cursor;

	/// <summary>The tiles shown, oldest first.</summary>
	public IList<BeachClubBaseChatTile> Tiles
	{
		get { return _tiles.AsReadOnly(); }
	}

	private void Update()
	{
		_controller.Refresh(false);
		SVConversationInfo conversation = _controller.Conversation;
		if (conversation == null)
		{
			return;
		}
		if (_cursor == null || _cursor.ConversationInfo != conversation)
		{
			foreach (BeachClubBaseChatTile tile in _tiles)
			{
				Destroy(tile.gameObject);
			}
			_tiles.Clear();
			_cursor = new SVSingleConversationMessageCursor(conversation);
		}
		foreach (SVConversationMessage message in _cursor.NextMessages)
		{
			AllianceChatMessage chatMessage = new AllianceChatMessage(message);
			if (!MarkAnswered(chatMessage, _tiles))
			{
				AddTile(chatMessage);
			}
		}
		AllianceChatManager.MarkRead(AllianceChatConversationType.Chat);
	}

	private void AddTile(AllianceChatMessage message)
	{
		bool isHelp = message.Type == HelpRequestType;
		GameObject tileObject = NGUITools.AddChild(ChatGrid != null ? ChatGrid : gameObject, isHelp && HelpTilePrefab != null ? HelpTilePrefab : ChatTilePrefab);
		BeachClubBaseChatTile tile = tileObject.GetComponent<BeachClubBaseChatTile>() ?? tileObject.AddComponent<BeachClubChatTile>();
		tile.Initialize(this, message);
		_tiles.Add(tile);
	}

	/// <summary>Opens the dialog where the player writes a message.</summary>
	public void OnSendClicked()
	{
		SVUIManager.Instance.OpenCustomDialog<BeachClubChatInputDialogUnity>().Initialize(this);
	}

	/// <summary>Opens the helping hand dialog, where the player sends a farm hand to ask the club for help.</summary>
	public void OnHelpingHandClicked()
	{
		SVUIManager.Instance.OpenCustomDialog<HelpingHandDialog>().Setup(this, true);
	}

	/// <summary>Sends what the player wrote to the club chat.</summary>
	public void OnUnitySendChatFromDialog(string text)
	{
		if (AllianceManager.CurrentAlliance == null)
		{
			return;
		}
		AllianceChatMessage message = new AllianceChatMessage("chat");
		message.Text = text;
		AllianceManager.SendCustomMessageToChat(AllianceManager.CurrentAlliance.Id, message, null);
	}
}
