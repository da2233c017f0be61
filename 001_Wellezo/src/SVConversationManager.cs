/*
 * Subscribes a static handler to the Zoom client's incoming messages during startup, and turns
 * matching messages into conversation messages. Awake registers StartupInitializer with the
 * startup manager. The initializer stores SVZoomClient.Instance in a static field. That field is
 * shared with the disconnect helpers and is unsubscribed in OnDestroy. Incoming strings with the
 * conversation prefix are stripped of it, parsed as JSON, converted by
 * SVConversationMessage.FromZoomJSON and handed to SVConversationInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.Resources;
using ZMiniJSON = Legacy.Wellezo.Dravalin.ZMiniJSON;

public class SVConversationManager : MonoBehaviour
{
	public SVConversationManager()
	{
		
	}

	public delegate void ConversationInfoHandler(SVConversationInfo info);

	public delegate void ZoomMessageHandler(SVConversationMessage message);

	public static string ConversationCompatibleUserId
	{
		get
		{
			// A game-wide constant picks which ID to use: SVGameManager.PlayerID or
			// DapiClientV2.Singleton.Zid, formatted invariantly.
			return WellezoConstants.ConversationServerUsesPlayerIDForThisGame ? WellezoConvert.ToStringInvariant(SVGameManager.PlayerID) : WellezoConvert.ToStringInvariant(DapiClientV2.Singleton.Zid);
		}
	}

	private void Awake()
	{
		SVStartupManager.AddInitializer(new SVInitializerCoroutine(this.StartupInitializer), new object[]
		{
			typeof(SVWellezoAuthInitializer),
			typeof(SVZoomClient)
		});
	}

	private IEnumerator StartupInitializer()
	{
		// In visit mode nothing subscribes, so zoomWrapper stays unset and the disconnect helpers
		// do nothing.
		if (SVGameManager.VisitMode)
		{
			yield break;
		}
		// Skips subscribing if OnDestroy already ran, since nothing would remove the static
		// handler afterwards.
		if (!this.destroyed)
		{
			SVConversationManager.zoomWrapper = SVZoomClient.Instance;
			SVConversationManager.zoomWrapper.MessageReceived += new SVZoomClient.OnMsgRecvedCallback(SVConversationManager.Messenger_OnMessageReceived);
		}
		yield break;
	}

	private void OnDestroy()
	{
		if (SVConversationManager.zoomWrapper != null)
		{
			SVConversationManager.zoomWrapper.MessageReceived -= new SVZoomClient.OnMsgRecvedCallback(SVConversationManager.Messenger_OnMessageReceived);
		}
		this.destroyed = true;
	}

	/// <summary>
	/// A callback passed before the initializer has set zoomWrapper is not attached.
	/// </summary>
	public static void AddOnDisconnect(SVZoomClient.OnDisconnectCallback messenger)
	{
		if (SVConversationManager.zoomWrapper != null)
		{
			SVConversationManager.zoomWrapper.Disconnected += messenger;
		}
	}

	public static void RemoveOnDisconnect(SVZoomClient.OnDisconnectCallback messenger)
	{
		if (SVConversationManager.zoomWrapper != null)
		{
			SVConversationManager.zoomWrapper.Disconnected -= messenger;
		}
	}

	public static void Messenger_OnMessageReceived(string fromId, string message)
	{
		try
		{
			if (message == null || !message.StartsWith("idarwin from:conversation msg:"))
			{
				return;
			}
			// For example, "idarwin from:conversation msg:{...}" becomes "{...}".
			message = message.Substring("idarwin from:conversation msg:".Length);
			if (message == null)
			{
				return;
			}
			// If the JSON root is not an object, the cast throws and the catch below drops the
			// message.
			Dictionary<string, object> dictionary = (Dictionary<string, object>)ZMiniJSON.Json.Deserialize(message);
			if (dictionary != null)
			{
				SVConversationMessage sVConversationMessage = SVConversationMessage.FromZoomJSON(dictionary);
				if (sVConversationMessage != null)
				{
					SVConversationInfo.ZoomMessageReceived(sVConversationMessage);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private static SVZoomClient zoomWrapper;

	private bool destroyed;
}
