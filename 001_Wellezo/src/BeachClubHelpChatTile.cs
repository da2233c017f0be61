/*
 * A chat tile for two message types: "requestHero", where a club member asks for a hero, and
 * "notifSocialRequest", a visit notice. Initialize lets the base class set up the message, and for
 * visit notices it also takes an optional SocialHelpRequest from the models and finds the sender's
 * Friend, fetching that player's data when it is not yet known. OnButtonClicked picks the action
 * by message type: a hero request goes to the parent chat panel, and a visit notice starts a
 * visit. MarkAsAnswered records the reply and then either refreshes the bound properties or hides
 * the tile. The text properties choose a localized string by message type, answer state and
 * whether the local player is involved.
 */
using System;
using UnityEngine;
using Legacy.Wellezo.Dravalin.GuildsModelV2;

using Legacy.Wellezo.Dravalin.ZLocalization;

public class BeachClubHelpChatTile : BeachClubBaseChatTile
{
	AllianceChatMessage _answeredMessage = null;
	Friend _friend = null;
	SocialHelpRequest _request = null;
    
    public bool IsAnswered { get; private set; }
    
    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
        
        if (_message != null && _message.Type == "notifSocialRequest")
        {
            // models[1] is optional. If it is missing or of another type, _request stays null, and
            // VisitPlayer then does nothing for this tile.
            if (models != null && models.Length > 1 && models[1] is SocialHelpRequest)
            {
                _request = models[1] as SocialHelpRequest;
            }
            
            _friend = SocialManager.Instance.GetFriendByPID(_message.FromPlayerId);
            
            if (_friend == null)
            {
                // When the sender is not cached, game data is requested for that one player id and
                // the Friend is looked up again in the callback. The callback does not raise
                // property notifications.
                SocialManager.Instance.GetGameDataForFriends(
                    new System.Collections.Generic.List<string> { _message.FromPlayerId },
                    delegate () {
                        _friend = SocialManager.Instance.GetFriendByPID(_message.FromPlayerId);
                    },
                    null
                );
            }
            
            NotifyAllPropertiesChanged();
        }
    }
    
    public void MarkAsAnswered(AllianceChatMessage acm)
    {
        _answeredMessage = acm;
        IsAnswered = true;
        
        // The tile stays visible and refreshes only when the local player wrote either the request
        // or the answer. For everyone else an answered request is hidden.
        if (acm.FromMyself || _message.FromMyself)
        {
            NotifyAllPropertiesChanged();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    
    private void LendHero()
    {
        if (_parentChatPanel != null)
        {
            _parentChatPanel.OnLendClicked(this);
        }
    }

	private void VisitPlayer()
	{
		if (_request != null)
		{
			// The visit runs only when a SocialHelpRequest came with the models. All dialogs are
			// closed after the visit has been scheduled.
			NeighborVisitManager.Instance.DelayedVisit(_friend, "club_chat");
			SVUIManager.Instance.CloseAllDialogs();
		}
	}
    
    public void OnButtonClicked()
    {
        if (_message != null)
        {
            switch (_message.Type)
            {
                case "requestHero":
                    LendHero();
                    break;
                    
                case "notifSocialRequest":
					VisitPlayer();
                    break;
            }
        }
    }

    public override string MessageText
    {
        get
        {
            string result = string.Empty;
            
            if (_message != null)
            {
                switch (_message.Type)
                {
                    case "requestHero":
                        if (IsAnswered)
                        {
                            // Once a request is answered, only the requester or the answerer gets
                            // text. Every other viewer gets an empty string.
                            if (FromSelf || (_answeredMessage != null && _answeredMessage.FromMyself))
                            {
                                string recieverName = _message.PlayerName;
                                
                                // Player ids are compared as invariant strings, so the numeric
                                // PlayerID is converted before the comparison.
                                if (_answeredMessage.FromPlayerId == WellezoConvert.ToStringInvariant(SVGameManager.PlayerID))
                                {
                                    // Player is the sender
                                    result = ZLoc.T2("Dialogs", "AllianceChatPanel_YouSentKnight", "receiverName", recieverName);
                                }
                                else
                                {
                                    // Player is not the sender
                                    result = ZLoc.T2("Dialogs", "AllianceChatPanel_OtherSentKnight", "receiverName", recieverName, "senderName", _answeredMessage.PlayerName);
                                }
                            }
                        }
                        else
                        {
                            result = ZLoc.T2("Dialogs", "AllianceChatPanel_NeedsAHero", "memberName", _message.PlayerName);
                            
                            // Reading the unanswered text also repositions a UITable on this
                            // object, if there is one. This happens on every read of the getter.
                            var table = GetComponent<UITable>();
                            if (table != null)
                            {
                                table.Reposition();
                            }
                        }
                        break;
                        
                    case "notifSocialRequest":
                        if (_message.FromPlayerId == WellezoConvert.ToStringInvariant(SVGameManager.PlayerID))
                        {
                            result = ZLoc.T2("Dialogs", "Wholesaler_ClubChatDescription_Player", "memberName", _message.PlayerName);
                        }
                        else
                        {
                            result = ZLoc.T2("Dialogs", "Wholesaler_ClubChatDescription_Nonplayer", "memberName", _message.PlayerName);
                        }
                        break;
                }
            }
            
            return result;
        }
    }
    
    public string AvailableText
    {
        get
        {
            // max is the number of edict times. remaining starts at max and loses one for each
            // time already reached; Mathf.Max clamps past times to 0. For example, times 10s
            // ahead, 5s ago and now give max 3 and remaining 1. A null array gives 0 of 0.
            int max = 0;
            int remaining = 0;
            
            if (AllianceManager.EdictAvailableTimes != null)
            {
                max = AllianceManager.EdictAvailableTimes.Length;
                remaining = max;
                
                for (int i = 0; i < max; i++)
                {
                    float seconds = Mathf.Max(0, SVTime.SecondsUntil(AllianceManager.EdictAvailableTimes[i]));
                    
                    if (seconds <= 0)
                    {
                        remaining--;
                    }
                }
            }
            
            return ZLoc.T2("Dialogs", "AllianceChatPanel_KnightsRemaining",
                           "num", remaining.ToString(),
                           "max", max.ToString()
            );
        }
    }
    
    public bool ShowButton
    {
        get
        {
            // The button is hidden for the player's own messages and for answered requests.
            return !FromSelf && !IsAnswered;
        }
    }
    
    public string ButtonText
    {
        get
        {
            string result = string.Empty;
            
            if (_message != null)
            {
                switch (_message.Type)
                {
                    case "requestHero":
                        // A message type other than these two gives empty button text.
                        result = ZLoc.T2("Dialogs", "AllianceChatPanel_SendHelp");
                        break;
                        
                    case "notifSocialRequest":
                        result = ZLoc.T2("Dialogs", "Wholesaler_ClubChatVisitButton");
                        break;
                }
            }
            
            return result;
        }
    }
}
