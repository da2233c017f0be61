/*
 * Chat tile view model for one alliance chat message. It resolves the sender as a Friend, fetching
 * friend data in the background when it is not already known. It also exposes display values taken
 * from the message's visibility, level, staff flag and role. SetMessage must run before these
 * properties return anything but defaults.
 */
using Legacy.Wellezo.Runtime.Serialization;
using System.Collections.Generic;
using UnityEngine;

public class BeachClubChatTile : BeachClubBaseChatTile
{
	private string _senderPID = null;
	private Friend _friend = null;

	protected override void SetMessage(AllianceChatMessage message)
	{
		base.SetMessage(message);
		
		this._friend = SocialManager.Instance.GetFriendByPID(message.FromPlayerId);
		if (this._friend == null)
		{
			// When the sender is not known yet, a data request is made. Its callback looks the PID
			// up again and raises a change for Friend so bindings re-read it. Until then Friend
			// stays null.
			SocialManager.Instance.GetGameDataForFriends(new List<string> { message.FromPlayerId }, delegate()
				{
					this._friend = SocialManager.Instance.GetFriendByPID(message.FromPlayerId);
					NotifyPropertyChanged("Friend");
				});
		}
		
		if (message != null)
		{
			// Kept so OpenRichProfile can look the sender up again when the button is clicked.
			_senderPID = message.FromPlayerId;
		}
	}

	public void OpenRichProfile()
	{
		// Open RichProfile populated with preexisting friend for this alliance message PID
		Friend friend = SocialManager.Instance.GetFriendByPID(_senderPID);
		
		if (friend == null)
		{
			return; // Silently ignore but should not see if showMoreOptions button was properly hidden for this message
		}
	  
		RichProfileDialog richProfile = SVUIManager.Instance.OpenCustomDialog<RichProfileDialog>();
		if (richProfile != null)
		{
			richProfile.Initialize(null, friend);
		}
	}

	public override string MessageText
	{
		get
		{
			// Base message may or may not be CS message type, watch out for child message.FromCS
			string msg = string.Empty;
			
			if (_message != null)
			{
				// Visibility values not listed here match no case, so an empty string is returned.
				switch(_message.Visibility)
				{
					// Normal message
					case SVConversationMessage.MessageVisibility.Normal:
				    	msg = _message.Text;
						break;
					
					// hidden or blocked: show placeholder text instead
					case SVConversationMessage.MessageVisibility.UserHidden:
					case SVConversationMessage.MessageVisibility.UserBlocked:
						msg = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("Dialogs", "AllianceChatPanel_UserBlocked");
						break;
					case SVConversationMessage.MessageVisibility.MessageHidden:
					case SVConversationMessage.MessageVisibility.MessageBlocked:
						msg = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("Dialogs", "AllianceChatPanel_MessageBlocked");
						break;
				}
			}
			
			return msg;
		}
	}
	
	public string Level
	{
		get
		{
			string level = string.Empty;
			
			if (_message != null)
			{
				level = WellezoConvert.ToStringInvariant(_message.Level);
			}
			
			return level;
		}
	}
	
	public bool FromCS
	{
		get { return _message != null && _message.FromCS; }
	}

	public bool ShowMoreOptionsButton
	{
		// Hidden for customer-service messages and for the local player's own messages (FromSelf
		// comes from the base tile).
		get { return !(FromCS || FromSelf); }
	}

	public Friend Friend
	{
		get { return _friend; }
	}

	public string RoleLocKey
	{
		get
		{
			string role = "AllianceCommon_AllianceMember"; // Default
			// Leader is checked first, so a message flagged as both leader and moderator shows the
			// leader key. With no message, the member key is returned.
			if (_message != null && _message.IsLeader)
			{
				role = "AllianceCommon_AllianceLeader";
			}
			else if (_message != null && _message.IsModerator)
			{
				role = "AllianceCommon_AllianceModerator";
			}
			
			return role;
		}
	}
}
