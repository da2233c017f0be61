/*
 * Represents a social gift stored as the entity of a remote market item, with sender, recipient,
 * item id, amount, type and creation time, and converts it to and from a dictionary. Accepting a
 * gift grants the currency, records the acceptance, saves the user blob, and then closes the
 * remote item. The item is closed by buying one unit, or through the manager's force-close when
 * the local player owns it. Validation checks whitelist settings keyed by destination, then by
 * destination plus entity type, then by destination plus each tag, and passes if the item id is
 * listed with a large enough amount.
 */
using System.Collections.Generic;
using UnityEngine;
using Legacy.Wellezo.Dravalin.MarketV2Model;

namespace Legacy.Wellezo.Dravalin.MarketV2Entity
{	
    public class MarketV2EntitySocial : MarketV2EntityBase
    {
        /// <summary>
        /// Filled with the lowercased destination name, so destination EVENT yields the setting
        /// name "Gift_WL_event"; the extended form appends an entity type or tag.
        /// </summary>
        private const string kValidationSettingFormatBase = "Gift_WL_{0}";
        private const string kValidationSettingFormatExtended = "Gift_WL_{0}_{1}";

        public MarketV2EntitySocial(MarketDataModel parentItem) : base(parentItem)
        {
        }

        /// <summary>
        /// Builds a new outgoing gift stamped with SocialGiftManager.FeatureTime. An empty id, a
        /// null tag list or a negative amount leaves that field at its default instead of
        /// overwriting it.
        /// </summary>
        public MarketV2EntitySocial(string senderPlayerId, string recipientPlayerId, string itemId, int amount, List<string> tags, int entityType = 0) : base()
        {	
            this.EntityType = entityType;
            this.CreationTime = SocialGiftManager.FeatureTime;
            if (!string.IsNullOrEmpty(recipientPlayerId)) { this.TargetPlayerId = recipientPlayerId; }
            if (!string.IsNullOrEmpty(itemId))            { this._itemId = itemId; }
            if (!string.IsNullOrEmpty(senderPlayerId))    { this.OwnerId = senderPlayerId; }
            if (amount >= 0)                              { this.Amount = amount; }
            if (tags != null)                             { this.SetTags(tags); }
        }
    
        public string ItemId
        {
            get { return _itemId; }
        }

        public bool IsExpired()
        {
            return SocialGiftManager.Instance.IsEntityExpiredForReceiver(this);
        }

        public int SecondsUntilExpired()
        {
            long expirationTime = SocialGiftManager.Instance.GetEntityExpirationForReceiver(this);
            // Clamped so that a gift already past its expiration reports 0 rather than a negative
            // count.
            return Mathf.Max(0, (int)SVTime.SecondsUntilWithFeatureOffset("gifting", expirationTime));
        }

        /// <summary>
        /// Comparison for sorting: expired gifts come first, then gifts in ascending order of
        /// remaining seconds. For example, 30 s left against 90 s left gives -60, so the 30 s gift
        /// sorts first.
        /// </summary>
        public static int SortExpiring(MarketV2EntitySocial a, MarketV2EntitySocial b)
        {
            if (a.IsExpired() && !b.IsExpired()) { return -1; }
            if (!a.IsExpired() && b.IsExpired()) { return 1; }
            return (a.SecondsUntilExpired() - b.SecondsUntilExpired());
        }

        public virtual void GrantAndClose(System.Action<MarketV2EntitySocial> callback = null)
        {
            // Entity type 1 grants nothing and leaves the remote item open.
            if (this.EntityType.Value == 1) { return; }
            // Grants first, marks the gift accepted, and saves before the remote close, so the
            // reward is recorded even if the close request fails.
            InventoryHelper.Currency.Add(ItemId, Amount, "Inbox Accept", true, GetTagString(), false);
            SocialGiftManager.Instance.MarkEntityAccepted(this);
            SVGameManager.RequestSaveUserBlob();

            // The extra receipt for the sender is claimed only for first-time gifts while the
            // experiment is active.
            if (SendGiftsPanel3X.experimentIsActive && IsFirstTimeGift)
			{
                FacebookGiftingManager.Instance.Claim3xReceiptFromFriend(this.OwnerId);
			}
            this.CloseRemotely(callback);
        }

        public virtual void CloseRemotely(System.Action<MarketV2EntitySocial> callback = null)
        {
            // An item owned by the local player is closed through the manager rather than bought
            // by its own owner.
            if (ParentItem.OwnerId == SVGameManager.PlayerIDString)
            {
                SocialGiftManager.Instance.OwnerForceCloseRemotely(this, callback);
                return;
            }

            // An item that is inactive or already bought needs no request; the callback receives
            // null.
            if (ParentItem.State.Value != MarketV2ItemState.ACTIVE || HasBeenBought())
            {
                if (callback != null) { callback(null); }
                return;
            }

            // Buying one unit redeems the item. On an OK response with data, the parent item is
            // reloaded from the returned model through a JSON round trip and this entity is passed
            // back. Any other outcome passes null.
            MarketV2.Item.Buy(_parentItem.MarketId, 1, delegate(MarketV2.CallbackArgs<MarketDataModel> cba)
                {
                    MarketV2EntitySocial entity = null;
                    if (cba.Result == MarketV2.StatusCodes.OK && cba.ResponseContainer != null && cba.ResponseContainer.Data != null)
                    {
                        MarketDataModel md = cba.ResponseContainer.Data;
                        _parentItem.LoadJson(md.SaveJson());
                        entity = this;
                    }
                    if (callback != null) { callback(entity); }
                });
        }

        const string KEY_ITEM = "item";
        const string KEY_AMOUNT = "quantity";
        const string KEY_TARGET_PLAYER_ID = "targetPlayerId";
        const string KEY_OWNER_PLAYER_ID = "ownerId";
        const string KEY_ENTITY_TYPE = "entityType";
        const string KEY_CREATION_TIME = "timestamp";
        
        string _itemId;
        /// <summary>
        /// Stays null until it is set, and only then is it written by SaveEntityToDict.
        /// </summary>
        public int? EntityType = null;
        public bool IsFirstTimeGift = false;
        public string TargetPlayerId;
        public int Amount;
        public long CreationTime;
        
        public string OwnerId;
        private KeyValuePair<string, int> _cachedValidationSetting;

        protected override bool LoadEntityFromDict(Dictionary<string, object> dict)
        {
            if (dict == null)
            {
                return false;
            }

            // Missing keys give an empty item id and empty player ids, amount 1, creation time 0
            // and entity type -1.
            _itemId = dict.GetOrDefault(KEY_ITEM, string.Empty);
            Amount = dict.GetNullableInt32(KEY_AMOUNT, 1).Value;
            TargetPlayerId = dict.GetOrDefault(KEY_TARGET_PLAYER_ID, string.Empty);
            OwnerId = dict.GetOrDefault(KEY_OWNER_PLAYER_ID, string.Empty);
            CreationTime = dict.GetOrDefault(KEY_CREATION_TIME, 0);
            EntityType = dict.GetNullableInt32(KEY_ENTITY_TYPE, -1).Value;

            // Data without a timestamp falls back to the market item's start time, so the
            // difference check below sees 0.
            if (CreationTime == 0)
            {
                CreationTime = ParentItem.StartTime.Value;
            }

            // Log an error if a gift leads to a completely different time...
            long diff = (CreationTime - ParentItem.StartTime.Value);
            // 86400 seconds is one day. A larger gap in either direction is only logged, and
            // loading still succeeds.
            if (Mathf.Abs((float)diff) > 86400f)
            {
                SVDebugLog.SplunkLog("Market item detected difference in creation time of greater than a day",
                                     "SocialGiftManager",
                                     "Owner=" + OwnerId + ", Target=" + TargetPlayerId,
                                     true,
                                     SVDebugLog.SplunkSampleId.SocialGifting_Logs);
            }

            return true;
        }

        /// <summary>
        /// Writes only the fields that are set. A negative amount, a non-positive creation time,
        /// null strings and a null type are omitted, so reloading turns them into the defaults from
        /// LoadEntityFromDict.
        /// </summary>
        protected override void SaveEntityToDict(Dictionary<string, object> dict)
        {
            if (ItemId != null) { dict[KEY_ITEM] = ItemId; }
            if (Amount >= 0) { dict[KEY_AMOUNT] = Amount; }
            if (TargetPlayerId != null) { dict[KEY_TARGET_PLAYER_ID] = TargetPlayerId; }
            if (OwnerId != null) { dict[KEY_OWNER_PLAYER_ID] = OwnerId; }
            if (CreationTime > 0) { dict[KEY_CREATION_TIME] = CreationTime; }
            if (EntityType != null) { dict[KEY_ENTITY_TYPE] = EntityType; }
        }

        public virtual bool IsActive()
        {
            if (!_parentItem.State.HasValue                                     // ignore improperly formed markets
                 || _parentItem.GetEntity<MarketV2EntitySocial>() != this       // ignore different entities
                 || _parentItem.State != MarketV2ItemState.ACTIVE               // remote market must be active
                 || (_parentItem.Buys.HasValue && _parentItem.Buys > 0)         // already redeemed
                 || (!SocialGiftManager.Instance.EntityPassesGiftLimits(this))) // must pass the gift limits
            {
                return false;
            }

            return true;
        }

        public bool HasBeenBought()
        {
            // Returns false when there is no parent item, unlike IsActive, which reads _parentItem
            // without a null check.
            return _parentItem != null && _parentItem.Buys.HasValue && _parentItem.Buys > 0;
        }
        
        /// <summary>
        /// Checks pass in order: an event item id, the destination-only whitelist, the
        /// destination-and-type whitelist, then the tag whitelists. The first pass returns true,
        /// and any exception along the way yields false.
        /// </summary>
        public bool IsItemIdValid()
        {
            if(ParentItem == null || !SocialGiftManager.Instance.EntityHasValidDestination(this))
                return false;

            try
            {
                SocialGiftManager.DestinationType destination = SocialGiftManager.Instance.GetDestinationForEntity(this);

                if(destination == SocialGiftManager.DestinationType.EVENT)
                {
                    string eventItemId = ThemedContentManager.GetSocialGiftItemId();
                    // For event destinations, the current themed social-gift item id is accepted
                    // without any amount check.
                    if (eventItemId != null && this.ItemId == eventItemId)
                        return true;
                }

                string destinationString = destination.ToString().ToLower();

                if(IsItemIdWhitelistedInSetting(destinationString))
                    return true;

                MarketV2EntityType type = ParentItem.GetEntityType();
                string typeString = type.ToString();

                if(IsItemIdWhitelistedInSetting(destinationString, typeString))
                    return true;

                // Tags are scanned only when there are at least two. Tags starting with "dest_"
                // are skipped because they are not whitelist subtypes.
                if (this.Tags != null && this.Tags.Count > 1)
                {
                    for (int i = 0; i < Tags.Count; ++i)
                    {
                        if ((Tags[i] != null) && (Tags[i].StartsWith("dest_") == false) &&
                            (IsItemIdWhitelistedInSetting(destinationString, Tags[i])))
                        {
                            return true;
                        } 
                    }
                }
            }
            catch(System.Exception)
            {
            }

            return false;
        }

        private bool IsItemIdWhitelistedInSetting(string destination, string subType = null)
        {
            // The two-argument overload passes subType null, which selects the base format; the
            // extra null argument is ignored by that format.
            string settingName = string.Format(subType == null ? kValidationSettingFormatBase : kValidationSettingFormatExtended, destination, subType);
            ProtoSetting setting = SVProtoDatabase.GetSetting(settingName);

            if(setting != null)
            {
                string settingString = setting.stringValue;
                if (SVExtensions.IsNotNullOrEmpty(settingString))
                {
                    // The setting is a list of "item,amount" entries separated by semicolons, and
                    // an entry without an amount allows 1. With "gems,5;coins", a gems gift of 3
                    // passes, a gems gift of 6 fails and is logged, and coins allows only 1.
                    string[] itemAmountPairs = settingString.Split(';');

                    for (int i = 0; i < itemAmountPairs.Length; ++i)
                    {
                        string[] itemAmountPair = itemAmountPairs[i].Split(',');

                        // The first entry whose trimmed name matches decides the result; later
                        // entries for the same item are never reached.
                        if(itemAmountPair[0].Trim() == ItemId)
                        {
                            int validAmount = 1;

                            if(itemAmountPair.Length > 1 && !int.TryParse(itemAmountPair[1], out validAmount))
                            {
                                //This means that the total is mistyped and should be the default amount value (1)
                                // if we don't handle this, people mistype it constantly.
                                validAmount = 1;
                            }

                            // Returning false here only rejects this one setting; IsItemIdValid
                            // still goes on to try the type and tag settings, which may accept the
                            // gift.
                            if(Amount > validAmount)
                            {
                                SVDebugLog.SplunkLog("Social Gift with item id " + ItemId + " and amount " + Amount + "exceeds valid amount " + validAmount,
                                    "SocialGiftValidationAmount",
                                    "from=" + OwnerId + ", to=" + TargetPlayerId,
                                    false,
                                    SVDebugLog.SplunkSampleId.Default);

                                return false;
                            }

                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
