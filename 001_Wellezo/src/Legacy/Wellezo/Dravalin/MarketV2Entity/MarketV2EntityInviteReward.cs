using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using Wellezo;

namespace Legacy.Wellezo.Dravalin.MarketV2Entity
{
	/// <summary>
	/// Is a story moment invite reward that will happen when the user posts a story moment on the mom.
	/// </summary>
	public class MarketV2EntityInviteReward : MarketV2EntitySocial
	{
		#region fields
		private string senderPID;
		private int questID;
		private string tag;
		
		private bool isValid = false;
		#endregion fields

		#region ctor
		public MarketV2EntityInviteReward(MarketDataModel parentItem) : base(parentItem)
		{
		}

		public MarketV2EntityInviteReward(string senderPlayerId, string recipientPlayerId, string itemId,
			int amount, List<string> tags, int entityType = 2)
			: base(senderPlayerId, recipientPlayerId, itemId, amount, tags, entityType)
		{
		}
		#endregion ctor
		
		#region methods

		/// <summary>
		/// Returns -1 unless the invite tag passed every check during load.
		/// </summary>
		public int GetQuestId()
		{
			if (!this.isValid)
			{
				return -1;
			}

			return questID;
		}

		private void GetIDsFromTags()
		{
			//Expected tags: Invite_SenderPID_QuestID
			//Find the invite tags
			tag = GetTagWithPrefix("Invite");
			
			//No tag
			if(tag.IsNullOrEmpty())
			{
				return;
			}

			//Expected tags: Invite_SenderPID_QuestID
			string[] parts = tag.Split(new char[]{'_'});
			// A tag must split into exactly three parts, so a sender id containing an underscore
			// is rejected.
			if (parts == null || parts.Length != 3 || !parts[0].Contains("Invite"))
			{
				return;
			}
			
			//Sender PID found in tag and confirmed with the owner tag
			senderPID = parts[1];
			// The sender named in the tag must match the owner of the market item, otherwise the
			// reward stays invalid.
			if (senderPID.IsNullOrEmpty() || senderPID != OwnerId)
			{
				SVDebugLog.SplunkLog("Invalid story moment invite reward detected from=" + OwnerId + " sender=" + senderPID + " tag=" + tag,
					"InvitesV2InvalidSender");
				return;
			}
			
			//Try to find the quest ID
			bool convertOK = int.TryParse(parts[2], out this.questID);
			if(convertOK)
			{
				// Quest ids above the InvitesV2MaxStoryMoments setting are rejected; there is no
				// lower bound, so zero or negative ids pass.
				convertOK = this.questID <= (int)SVProtoDatabase.GetSetting("InvitesV2MaxStoryMoments");
				if(!convertOK)
				{
					SVDebugLog.SplunkLog("Invalid story moment invite reward detected from=" + senderPID + " id=" + this.questID,
						"InvitesV2InvalidQuest");
				}
			}
			else
			{
				SVDebugLog.SplunkLog("Invalid story moment invite reward detected from=" + OwnerId + " tag=" + tag,
					"InvitesV2InvalidQuest");
			}
			
			//If all the checks went trough the Invite is valid.
			if(convertOK)
			{
				this.isValid = true;
			}
		}
		#endregion methods
		#region Base overrides
		protected override bool LoadEntityFromDict(Dictionary<string, object> dict)
		{
			var returnValue = base.LoadEntityFromDict (dict);

			// Tags are parsed even when the base load fails, and isValid is only ever set to true
			// here, never reset to false.
			this.GetIDsFromTags ();

			return returnValue;
		}
		
		/// <summary>
		/// Checks on every super state validation method. Also validates that this quest is the same one that is set on the database.
		/// It also validates that the story moment ID didn't change on the database, which would mean that someone is trying to hack the system.
		/// </summary>
		public override bool IsActive()
		{
			if (!base.IsActive())
			{
				return false;
			}

			if (_parentItem.State == null ||
			    _parentItem.GetEntity<MarketV2EntityInviteReward>() != this)
			{
				return false;
			}

			if (!this.isValid)
			{
				return false;
			}
			
			// The tag must map to this market id and the reward must be acceptable; on success the
			// market id is recorded against the tag.
			if(Invitesv2Manager.Instance.GiftIsValidMarketID(this.tag, this.ParentItem.MarketId)
			   && Invitesv2Manager.Instance.CanAcceptReward(this.senderPID, this.questID, this.tag, this.ParentItem.MarketId))
			{
				//keep note of the market ID.
				Invitesv2Manager.Instance.SetMarketIDForTag(this.tag, this.ParentItem.MarketId);
				return true;
			}
			
			return false;
		}

		public override void GrantAndClose(Action<MarketV2EntitySocial> callback = null)
		{
			// Active is rechecked here, so an invalid or already accepted invite grants nothing
			// and the callback is not invoked.
			if (this.IsActive())
			{	
				//Track the senderPID ID
				Invitesv2Manager.Instance.AddRewardToDict(this.senderPID, this.questID);
				
				base.GrantAndClose(callback);
			}
		}
		#endregion Base overrides
	}
}
