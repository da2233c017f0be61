/*
 * Routes conversation-server messages from the shared zoom client into SVConversationInfo. A
 * startup initializer subscribes to the client's incoming messages unless the game is in visit
 * mode or this component is already destroyed. Messages with the conversation prefix have it
 * stripped, are parsed as JSON and converted to SVConversationMessage before being forwarded, and
 * any exception along the way is swallowed. The static disconnect helpers act on the same static
 * client reference and do nothing until the initializer has set it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wellezo.Core;
using Legacy.Wellezo.Dravalin;
using ZMJson = Legacy.Wellezo.Dravalin.ZMiniJSON.Json;
using Wellezo.Dravalin.Services;
using Wellezo.Dravalin.Services.Login;

public class SVConversationManager : MonoBehaviour
{
    private static SVZoomClient zoomWrapper;
    private bool destroyed = false;

    public static string ConversationCompatibleUserId
    {
        // The id comes from the player id or the DAPI Zid, depending on a game-wide constant, and
        // is formatted invariantly in both cases.
        get { return WellezoConstants.ConversationServerUsesPlayerIDForThisGame ? WellezoConvert.ToStringInvariant(SVGameManager.PlayerID) : WellezoConvert.ToStringInvariant(DapiClientV2.Singleton.Zid); }
    }

    // Use this for initialization
    void Awake()
    {
        SVStartupManager.AddInitializer(StartupInitializer, typeof(SVWellezoAuthInitializer), typeof(SVZoomClient));
    }

    IEnumerator StartupInitializer()
    {
        // In visit mode zoomWrapper stays null, so no messages are received and the disconnect
        // helpers do nothing.
        if (!SVGameManager.VisitMode && !destroyed)
        {
            zoomWrapper = SVZoomClient.Instance;
            zoomWrapper.MessageReceived += Messenger_OnMessageReceived;
        }
        yield break;
    }

    void OnDestroy()
    {
        if (zoomWrapper != null)
        {
            zoomWrapper.MessageReceived -= Messenger_OnMessageReceived;
        }
        // Setting this flag keeps a startup initializer that runs later from subscribing a
        // destroyed component.
        destroyed = true;
    }

    public delegate void ConversationInfoHandler(SVConversationInfo info);

    public delegate void ZoomMessageHandler(SVConversationMessage message);
    

    public static void AddOnDisconnect(SVZoomClient.OnDisconnectCallback messenger)
    {
        // Handlers passed in before the initializer has run are dropped without notice.
        if (zoomWrapper != null)
        {
            zoomWrapper.Disconnected += messenger;
        }
    }

    public static void RemoveOnDisconnect(SVZoomClient.OnDisconnectCallback messenger)
    {
        if (zoomWrapper != null)
        {
            zoomWrapper.Disconnected -= messenger;
        }
    }

    static SVZoomClient.OnMsgRecvedCallback acb;
    static SVZoomClient.OnMsgRecvedCallback acc;
	
    public static void Messenger_OnMessageReceived(string fromId, string message)
    {
        try
        {
            if (message == null || !message.StartsWith("idarwin from:conversation msg:"))
            {
                return;
            }

            message = message.Substring("idarwin from:conversation msg:".Length);

            if (message == null) { return; }

            // The cast throws if the top-level JSON value is not an object, and the catch below
            // absorbs that.
            Dictionary<string, object> info = (Dictionary<string, object>)ZMJson.Deserialize(message);
            if (info != null)
            {
                SVConversationMessage convoMessage = SVConversationMessage.FromZoomJSON(info);
                if (convoMessage != null) {
                    SVConversationInfo.ZoomMessageReceived(convoMessage);
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
