/*
 * Wraps a remote auction service's HTTP API for creating, buying, collecting, closing, cancelling,
 * claiming, promoting, watching and searching marketplace offers, and keeps a local TradingCache
 * that mirrors those offers per seller. Each public operation fills a URL template with the app
 * id, the current PlayerId and usually an offer id. Many operations also update the cache or the
 * offer's state at once. Each then hands success and failure closures to ZgCallHelper, which
 * attaches an HTTP call component, adds session headers and chooses a closure by status code.
 * Replies are parsed by the Extract helpers and merged through LoadOrCreateOffer, so the same
 * TradingOffer instance is reused across fetches and searches. Initialize must run before anything
 * touches the cache. Requests still in flight are remembered in pendingCreateOffers and
 * pendingCollectOffers so the GameDidLoad handlers can send them again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Legacy.Wellezo.Dravalin;
using Json = Legacy.Wellezo.Dravalin.ZMiniJSON.Json;
using System.Text;
using System.Globalization;

/// <summary>
/// A class for interacting with the Wellezo Auction Service.
/// </summary>
public class TradingService
{
    /// <summary>
    /// A structure containing data on an Auction Service request error.
    /// </summary>
    public class AuctionError
    {
        /// <summary>
        /// Key names looked up inside the error_data object that ExtractErrorDataFromResponse
        /// returns.
        /// </summary>
        public const string KEY_CODE = "code";
        public const string KEY_MESSAGE = "msg";
        public const string KEY_CATEGORY = "category";

        public long Code { get; private set; }
        public string Message { get; private set; }
        public string Category { get; private set; }

        /// <summary>
        /// Copies only the keys that are present, so a partial error object leaves Code at 0 and
        /// the strings at null. The code value must be a boxed long; a null or a double under that
        /// key makes the cast throw.
        /// </summary>
        public AuctionError(Dictionary<string, object> rawData)
        {
            if (rawData.ContainsKey(KEY_CODE))
            {
                Code = (long)rawData[KEY_CODE];
            }
            if (rawData.ContainsKey(KEY_MESSAGE))
            {
                Message = (string)rawData[KEY_MESSAGE];
            }
            if (rawData.ContainsKey(KEY_CATEGORY))
            {
                Category = (string)rawData[KEY_CATEGORY];
            }
        }
    }

    /// <summary>
    /// Shared mutable state for every operation. allOffers indexes offers by id, and zidToOfferList
    /// groups the same instances by seller. The pending collections remember requests the server
    /// has not confirmed yet. AddOffer and LocallyDeleteOffer are the two places that keep
    /// allOffers and the per-seller lists in step.
    /// </summary>
    public class TradingCache
    {
        /// <summary>
        /// Incremented and masked by GetNextOfferID; it is the part of a generated id that changes
        /// between two calls made at the same timestamp.
        /// </summary>
        public int                        uniqueOfferCounter;
        public Dictionary<string, TradingOffer>         allOffers               = new Dictionary<string, TradingOffer>();
        public Dictionary<string, List<TradingOffer>>   zidToOfferList          = new Dictionary<string, List<TradingOffer>>();
        /// <summary>
        /// Offers sent by PostOffer whose create request has not settled, keyed by offer id.
        /// RePostPendingCreateOffers resends them, and FetchOffersByZids drops an entry once the
        /// server lists that offer for the local player.
        /// </summary>
        public Dictionary<string, TradingOffer>         pendingCreateOffers     = new Dictionary<string, TradingOffer>();
        /// <summary>
        /// Ids already removed locally by CollectOffer whose reward request is unconfirmed.
        /// FetchOffersByZids leaves these out when it rebuilds the local player's list, so they do
        /// not reappear.
        /// </summary>
        public HashSet<string>                          pendingCollectOffers    = new HashSet<string>();
        /// <summary>
        /// Read by FetchOffersByZids: a cached seller whose single cached offer is in this list is
        /// fetched from the server again instead of being served from the cache.
        /// </summary>
        public List<TradingOffer>                       advertisedOffers        = new List<TradingOffer>();
        public long                       lastAdvertisedListSyncTime = 0;
        public long                       nextAdvertisePostTime = 0;
        /// <summary>
        /// ReleaseUnreservedUser leaves every seller in this set untouched.
        /// </summary>
        public HashSet<string>                          reservedUserList        = new HashSet<string>(); // Sometimes you don't want to clean up a user's offers locally, since you're actively referring to them elsewhere
    }


    /// Called if an auction service request fails
    public delegate bool HandleGenericFailure       (AuctionError error);
    /// <summary>
    /// Returning true means the caller handled the error; HandleOfferFailureCallback passes that
    /// value to LogFailedResponse as its silent flag.
    /// </summary>
    public delegate bool HandleOfferFailure         (TradingOffer offer, AuctionError error);

    /// Called with the results of fetching a user's offers.
    public delegate void UserProc                   (string userZid, List<TradingOffer> offers);
    /// <summary>
    /// As supplied by FetchOffersByZids, each list is the same object held in zidToOfferList, so
    /// changing a list changes the cache.
    /// </summary>
    public delegate void UsersProc                  (Dictionary<string, List<TradingOffer>> users);

    /// <summary>
    /// HTTP method names passed to ZgCallHelper as methodType.
    /// </summary>
    public const string VERB_GET    = "GET";
    public const string VERB_PUT    = "PUT";
    public const string VERB_DELETE = "DELETE";
    public const string VERB_POST   = "POST";


// PRODUCTION URLs

    private const string URL_PREFIX                 = "https://api.marketplace.example/auctions/app/{0}/";
    /// <summary>
    /// Placeholders are the app id, the acting PlayerId and, where a third one exists, an offer id
    /// or member id. ZgCallHelper swaps the fixed host prefix for the configured auction URL before
    /// sending.
    /// </summary>
    private const string CREATE_OFFER_URL           = "https://api.marketplace.example/auctions/app/{0}/player/{1}/market/{2}";
    private const string PURCHASE_OFFER_URL         = "https://api.marketplace.example/auctions/app/{0}/player/{1}/market/{2}/buy";
    private const string REWARD_OFFER_URL           = "https://api.marketplace.example/auctions/app/{0}/player/{1}/market/{2}/reward";
    private const string PROMOTE_OFFER_URL          = "https://api.marketplace.example/auctions/app/{0}/player/{1}/rank/market/{2}";
    private const string CLOSE_OFFER_URL            = "https://api.marketplace.example/auctions/app/{0}/player/{1}/market/{2}/close";
    private const string CANCEL_OFFER_URL           = "https://api.marketplace.example/auctions/app/{0}/player/{1}/market/{2}/cancel";
    private const string CLAIM_OFFER_URL            = "https://api.marketplace.example/auctions/app/{0}/player/{1}/market/{2}/claim";
    private const string FOLLOW_PLAYER_URL          = "https://api.marketplace.example/auctions/app/{0}/player/{1}/follow/market/member/{2}";
    private const string FOLLOW_PLAYERS_URL         = "https://api.marketplace.example/auctions/app/{0}/player/{1}/follow/market/members";
    private const string UNFOLLOW_ALL_URL           = "https://api.marketplace.example/auctions/app/{0}/player/{1}/follow/market/members";
    private const string SEARCH_URL                 = "https://api.marketplace.example/auctions/app/{0}/market/search";
    private const string RANDOM_USERS_OFFERS_URL    = "https://api.marketplace.example/auctions/app/{0}/market/search/players";
    private const string USERS_OFFERS_URL           = "https://api.marketplace.example/auctions/app/{0}/market/select/player";
    /// <summary>
    /// WATCH_OFFER_URL and UNWATCH_OFFER_URL share a path, as do FOLLOW_PLAYERS_URL and
    /// UNFOLLOW_ALL_URL; the HTTP verb picks the action.
    /// </summary>
    private const string WATCH_OFFER_URL            = "https://api.marketplace.example/auctions/app/{0}/player/{1}/watch/market/{2}";
    private const string UNWATCH_OFFER_URL          = "https://api.marketplace.example/auctions/app/{0}/player/{1}/watch/market/{2}";
    private const string VIEW_MARKET_MAPPINGS_URL   = "https://api.marketplace.example/auctions/app/{0}/market/mappings";
    
    /// <summary>
    /// Gives an empty string when there is no client singleton, no session or an empty player id.
    /// URLs built before login then have an empty path segment; string.Format does not throw on it.
    /// </summary>
    public static string PlayerId
    {
        get { return (Legacy.Wellezo.Dravalin.DapiClientV2.Singleton != null && Legacy.Wellezo.Dravalin.DapiClientV2.Singleton.CurrentSessionObject != null && Legacy.Wellezo.Dravalin.DapiClientV2.Singleton.CurrentSessionObject.PlayerId.IsNotNullOrEmpty()) ? Legacy.Wellezo.Dravalin.DapiClientV2.Singleton.CurrentSessionObject.PlayerId.ToString () : string.Empty; }
    }
    /// <summary>
    /// Top-level key holding the payload in service responses; in player listings it also holds
    /// each player's offer array.
    /// </summary>
    private const string DATA_KEY                   = "data";
    /// <summary>
    /// PostOffer stores one of these values under STYLE_KEY in the create payload.
    /// RePostPendingCreateOffers always sends STYLE_VALUE_NORMAL, whatever style the first attempt
    /// used.
    /// </summary>
    public const string STYLE_KEY                   = "style";
    public const string STYLE_VALUE_NORMAL          = "simple";
    public const string STYLE_VALUE_HELICOPTER_HELPS = "quick_trade";
    /// <summary>
    /// Request key under which both search methods send ITradingSearch.QueryId.
    /// </summary>
    public static string SEARCH_QUERY_KEY           = "queryId";
    public static string SEARCH_RESPONSE_MARKETS_KEY = "markets";

    /// <summary>
    /// Name registered with SVZoomClient in Initialize and removed again in Destroy.
    /// </summary>
    private const string ZOOM_CLIENT                = "AuctionService";

    public const string ZOOM_SOURCE_KEY             = "source";
    public const string ZOOM_TYPE_KEY               = "type";
    public const string ZOOM_SOURCE_VALUE           = "auction";
    public const string ZOOM_DATA_KEY               = "data";
    /// <summary>
    /// LoadOrCreateOffer reads the offer id from this key; a record without it is ignored and
    /// yields null.
    /// </summary>
    public const string ZOOM_MARKET_ID_KEY          = "marketId";
    public const string ZOOM_STATE_KEY              = "state";
    public const string ZOOM_BUYER_ID_KEY           = "buyerId";
    public const string ZOOM_PRICE_ID_KEY           = "price";

    /// <summary>
    /// Returns a collection of all pending create offers.
    /// </summary>
    /// <returns>The pending creation offers.</returns>
    public Dictionary<string, TradingOffer>.ValueCollection GetPendingCreateOffers()
    {
        // Returns a live view of the dictionary, not a copy, so it reflects later changes. Copy it
        // before enumerating if the loop may post or settle offers.
        return _cacheData.pendingCreateOffers.Values;
    }

    /// <summary>
    /// A cache of all data for the trading service.
    /// </summary>
    private TradingCache            _cacheData;
    /// <summary>
    /// Exposes the cache object itself, so outside code reads and changes the same collections this
    /// class uses.
    /// </summary>
    public TradingCache             CacheData             
    { 
        get { return _cacheData; }
    }

    private SVZoomClient           _zoomWrapper;

    public SVZoomClient             ZoomClient
    {
        get { return _zoomWrapper; }
    }

    ///////////////////////////////////////////
    //  SETUP AND TEARDOWN

    /// <summary>
    /// Initialize the instance of the AuctionService.
    /// </summary>
    public void Initialize()
    {
        // Takes the SVZoomClient instance and registers ZOOM_CLIENT with it. The cache is created
        // only when absent, so a second Initialize keeps existing offers and pending requests.
        _zoomWrapper                = SVZoomClient.Instance;
        _zoomWrapper.AddFriend(ZOOM_CLIENT, false);
        if (_cacheData == null)
        {
            _cacheData = new TradingCache();
        }
    }

    /// <summary>
    /// Removing a GameDidLoad handler that was never added has no effect in C#, so Destroy can run
    /// whether or not the Schedule methods were called. The cache itself is left as it is.
    /// </summary>
    public void                     Destroy()
    {
        if (_zoomWrapper != null)
        {
            _zoomWrapper.RemoveFriend(ZOOM_CLIENT);
        }
        SVEngineNotifications.GameDidLoad -= RePostPendingCreateOffers;
        SVEngineNotifications.GameDidLoad -= ReCollectPendingOffers;
        TradingNotifications.Clear();
    }

    ///////////////////////////////////////////

    /// <summary>
    /// Gets a unique offer id for a new trading offer.
    /// </summary>
    public string   GetNextOfferID()
    {
        // The mask keeps the counter between 0 and 1073741823. From 1073741823 the next value is
        // 1073741824 & 1073741823 = 0, so it wraps to zero instead of turning negative. This needs
        // Initialize first, since it writes to the cache.
        _cacheData.uniqueOfferCounter = (_cacheData.uniqueOfferCounter + 1) & 1073741823;
        // Joins counter, current time and PlayerId with underscores; a counter of 5 gives
        // "5_<time>_<player>".
        StringBuilder builder = new StringBuilder();
        builder.Append(Convert.ToString(_cacheData.uniqueOfferCounter, CultureInfo.InvariantCulture));
        builder.Append("_");
        builder.Append(SVTime.CurrentUnix());
        builder.Append("_");
        builder.Append(PlayerId);
        return builder.ToString();
    }

    /// <summary>
    /// The list Add does not check whether the offer is already in the seller's list, whereas the
    /// allOffers assignment replaces any entry with the same id.
    /// </summary>
    private void    AddOffer(TradingOffer newOffer)
    {
        var offers = GetOffersListOrCreate(newOffer.sellerZid);
        offers.Add(newOffer);
        _cacheData.allOffers[newOffer.id] = newOffer;
    }

    /// <summary>
    /// Posts a new offer using the Auction Service.
    /// </summary>
    /// <param name='offer'>The offer to create.</param>
    /// <param name='onSuccess'>Delegate called upon successfully creating the offer (can be null).</param>
    /// <param name='onFailure'>Delegate called upon failing to create the offer (can be null).</param>
    public TradingOffer PostOffer(TradingOffer newOffer, UserProc onSuccess, HandleOfferFailure onFailure, string style)
    {
        // An offer without an id makes the method return null before anything is cached or sent,
        // and neither callback runs.
        if (newOffer == null || newOffer.id.IsNullOrEmpty())
        {
            return null;
        }

        string offerId = newOffer.id;

        if (_cacheData != null && _cacheData.pendingCreateOffers != null)
        {
            // Recorded before the request goes out so RePostPendingCreateOffers can resend it if
            // the game reloads before a reply. The success closure also depends on this entry.
            _cacheData.pendingCreateOffers[offerId] = newOffer;
        }

        // Auction service Info
        string URL  = string.Format(CREATE_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offerId);
        string type = VERB_PUT;
        Dictionary<string, object> payload = newOffer.Save();
        // The style rides in the same payload as the offer's saved fields and replaces any style
        // key that Save produced.
        payload[STYLE_KEY] = style;

        // Success
        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            // A reply for an offer that is no longer pending does nothing. For example, once
            // FetchOffersByZids has seen the offer on the server and cleared the entry, the offer
            // is not added again and onSuccess is not called.
            if (_cacheData != null && _cacheData.pendingCreateOffers != null && _cacheData.pendingCreateOffers.ContainsKey(offerId))
            {
                _cacheData.pendingCreateOffers.Remove(offerId);
                // Only here does the offer enter allOffers and the list for newOffer.sellerZid,
                // even though onSuccess reports it under PlayerId.
                AddOffer(newOffer);
                if (onSuccess != null)
                {
                    List<TradingOffer> offers = new List<TradingOffer>(0);
                    offers.Add(newOffer);
                    onSuccess(PlayerId, offers);
                }
            }
        };

        // Failure
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            // The caller's handler runs while the offer is still pending. After it, the entry is
            // dropped and the create-failure notification goes out whether or not the handler
            // claimed the error.
            HandleOfferFailureCallback(onFailure, newOffer, response, "CreateOffer");
            if (_cacheData != null && _cacheData.pendingCreateOffers != null && _cacheData.pendingCreateOffers.ContainsKey(newOffer.id))
            {
                _cacheData.pendingCreateOffers.Remove(newOffer.id);
            }
            TradingNotifications.SendCreateFailureNotification(newOffer);
        };

        // Do it
        ZgCallHelper(URL, type, payload, success, failure);
        // Returns the object that was passed in before the server has answered; the outcome
        // arrives later through the closures.
        return newOffer;
    }

    /// <summary>
    /// Collects the reward from a given sold offer.
    /// </summary>
    /// <param name='offer'>The offer to collect.</param>
    /// <param name='onSuccess'>Delegate called upon successfully collecting the offer (can be null).</param>
    /// <param name='onFailure'>Delegate called upon failing to collect the offer (can be null).</param>
    public void CollectOffer(TradingOffer offer, UserProc onSuccess, HandleOfferFailure onFailure)
    {
        if (offer == null || offer.id.IsNullOrEmpty())
        {
            return;
        }

        // Auction server stuff
        string URL  = string.Format(REWARD_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
        string type = VERB_POST;

        // Track it immediately in case we quit before it's done
        if (_cacheData != null && _cacheData.pendingCollectOffers != null && !_cacheData.pendingCollectOffers.Contains(offer.id))
        {
            _cacheData.pendingCollectOffers.Add(offer.id);
        }

        // Delete it locally immediately
        LocallyDeleteOffer(offer);

        // Success
        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            // Clearing the pending id lets a later fetch show the offer again if the server still
            // lists it. The collect notification is sent only after the server confirms.
            if (_cacheData != null && _cacheData.pendingCollectOffers != null && _cacheData.pendingCollectOffers.Contains(offer.id))
            {
                _cacheData.pendingCollectOffers.Remove(offer.id);
            }
            TradingNotifications.SendCollectNotification(offer);

            if (onSuccess != null)
            {
                List<TradingOffer> offers = new List<TradingOffer>(0);
                offers.Add(offer);
                onSuccess(PlayerId, offers);
            }
        };

        // Failure
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            // Nothing is restored here. The offer stays removed from the cache and its id stays in
            // pendingCollectOffers, where ReCollectPendingOffers picks it up.
            HandleOfferFailureCallback(onFailure, offer, response, "CollectOffer");
        };

        ZgCallHelper(URL, type, null, success, failure);
    }

    /// <summary>
    /// Purchases a given offer.
    /// </summary>
    /// <param name='offer'>The offer to purchase.</param>
    /// <param name='onSuccess'>Delegate called after the purchase (can be null).</param>
    /// <param name='onFailure'>Delegate called upon failing to purchase the offer (can be null).</param>
    public void BuyOffer(TradingOffer offer, HandleOfferFailure onFailure, UserProc onSuccess = null)
    {
        // onFailure comes before onSuccess here, unlike the other offer methods, and onSuccess may
        // be left out. A null offer or empty id returns without a request.
        if (offer == null || string.IsNullOrEmpty(offer.id))
        {
            return;
        }
        // Auction server stuff
        string URL  = string.Format(PURCHASE_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
        string type = VERB_PUT;

        // The offer is marked CLOSED for PlayerId and the buy notification is sent before the
        // request goes out, so listeners see the purchase at once. The failure closure does not
        // change that state back.
        offer.UpdateState(PlayerId, TradingOffer.State.CLOSED);
        TradingNotifications.SendBuyNotification(offer);

        // Failure
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            HandleOfferFailureCallback(onFailure, offer, response, "BuyOffer");
        };

        // Success
        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            if (onSuccess != null)
            {
                List<TradingOffer> offers = new List<TradingOffer>(0);
                offers.Add(offer);
                onSuccess(PlayerId, offers);
            }
        };

        ZgCallHelper(URL, type, null, success, failure);
    }

    /// <summary>
    /// Advertises a given offer, and ranks it for a duration of gold.
    /// </summary>
    /// <param name='offer'>The offer.</param>
    /// <param name='advertise'>If set to <c>true</c>, advertise the offer. If <c>false</c>, stop advertising.</param>
    /// <param name='duration'>How much gold to rank to advertise it (can be 0).</param>
    /// <param name='onFailure'>Delegate called if advertising fails (can be null).</param>
    public void AdvertiseOffer(TradingOffer offer, bool advertise, int duration, HandleOfferFailure onFailure)
    {
        if (offer == null)
        {
            return;
        }
        // Nothing is sent when offer.IsAdvertised already equals advertise, so repeated calls with
        // the same flag do nothing.
        if (offer.IsAdvertised != advertise)
        {
            // Auction server stuff
            string URL = string.Format(PROMOTE_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
            string type = null;
            Dictionary<string, object> payload = null;
            // Advertising sends PUT with rank DEFAULT_MAX_TRADING_RANK and span equal to duration;
            // stopping sends DELETE with no body.
            if (advertise)
            {
                payload = new Dictionary<string, object>();
                payload["rank"] = DEFAULT_MAX_TRADING_RANK;
                payload["span"] = duration;
                type = VERB_PUT;
            }
            else
            {
                type = VERB_DELETE;
            }
            // Set it now so our state is correct
            long originalAdTime = offer.advertiseEndTime;
            if (advertise)
            {
                offer.advertiseEndTime = SVTime.CurrentUnix() + duration;
            }
            else
            {
                offer.advertiseEndTime = 0;
            }

            // Success
            Action<HTTP.Response> success = delegate (HTTP.Response response)
            {
            };

            // Failure
            Action<HTTP.Response> failure = delegate (HTTP.Response response)
            {
                offer.advertiseEndTime = originalAdTime;
                HandleOfferFailureCallback(onFailure, offer, response, "AdvertiseOffer");
            };

            ZgCallHelper(URL, type, payload, success, failure);
        }
    }

    /// <summary>
    /// Closes a given offer. This is only valid if the local player owns the offer and is not already closed.
    /// </summary>
    /// <param name='offer'>The offer to close.</param>
    /// <param name='onSuccess'>Delegate called upon successful closure of an offer (can be null).</param>
    /// <param name='onFailure'>Delegate called upon failure to close the an offer (can be null).</param>
    public void CloseOffer(TradingOffer offer, UserProc onSuccess, HandleOfferFailure onFailure)
    {
        if (offer == null)
        {
            return;
        }
        // Only the seller may close an offer. A sellerZid that differs from PlayerId returns
        // without a request or callback; an empty PlayerId against a set sellerZid does the same.
        if (offer.sellerZid != PlayerId)
        {
            return;
        }
        // Auction server stuff
        string URL = string.Format(CLOSE_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
        string type = VERB_POST;

        // Delete it locally immediately
        LocallyDeleteOffer(offer);

        // Success
        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            if (onSuccess != null)
            {
                List<TradingOffer> offers = new List<TradingOffer>(0);
                offers.Add(offer);
                onSuccess(PlayerId, offers);
            }
        };

        // Failure
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            // By now the offer was removed from allOffers and its seller list and a delete
            // notification was sent. This path only reports the error and does not add the offer
            // back.
            HandleOfferFailureCallback(onFailure, offer, response, "CloseOffer");
        };

        ZgCallHelper(URL, type, null, success, failure);
    }

    /// <summary>
    /// Cancels a given offer. This is only valid if offer is unsold.
    /// </summary>
    /// <param name='offer'>The offer to cancel.</param>
    /// <param name='onSuccess'>Delegate called upon successful cancelation (can be null).</param>
    /// <param name='onFailure'>Delegate called upon failure to cancel an offer (can be null).</param>
    public void CancelOffer(TradingOffer offer, UserProc onSuccess, HandleOfferFailure onFailure)
    {
        // Unlike CloseOffer, there is no seller check here. Any non-null offer is removed locally,
        // and the cancel request is sent with PlayerId in the path.
        if (offer == null)
        {
            return;
        }

        // Auction server stuff
        string URL = string.Format(CANCEL_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
        string type = VERB_POST;

        // Delete it locally immediately
        LocallyDeleteOffer(offer);

        // Success
        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            if (onSuccess != null)
            {
                List<TradingOffer> offers = new List<TradingOffer>(0);
                offers.Add(offer);
                onSuccess(PlayerId, offers);
            }
        };

        // Failure
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            // As with CloseOffer, a failure leaves the offer deleted locally.
            HandleOfferFailureCallback(onFailure, offer, response, "CancelOffer");
        };

        // Do it
        ZgCallHelper(URL, type, null, success, failure);
    }

    /// <summary>
    /// Uncloses the offer.
    /// </summary>
    /// <param name="offer">Offer.</param>
    /// <param name="onSuccess">On success.</param>
    /// <param name="onFailure">On failure.</param>
    public void ClaimOffer(TradingOffer offer, UserProc onSuccess, HandleOfferFailure onFailure)
    {
        if (offer == null)
        {
            return;
        }

        // The cache and the offer are left unchanged before and after the request; success only
        // hands the offer back through onSuccess.
        string URL  = string.Format(CLAIM_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
        string type = VERB_POST;

        // Success
        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            if (onSuccess != null)
            {
                List<TradingOffer> offers = new List<TradingOffer>(0);
                offers.Add(offer);
                onSuccess(PlayerId, offers);
            }
        };
        
        // Failure
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            HandleOfferFailureCallback(onFailure, offer, response, "CancelOffer");
        };
        
        // Do it
        ZgCallHelper(URL, type, null, success, failure);
    }

    /////////////////////////////////////////////////////////////
    //  STATS

    private const string STATS_CLASS = "auction";

    /////////////////////////////////////////////////////////////
    //  UTILITY

    private const int SUCCESS_CODE_MIN = 200;
    /// <summary>
    /// ZgCallHelper treats a status from 200 to 300 inclusive as success: 204 and 300 succeed,
    /// while 199 and 301 fail.
    /// </summary>
    private const int SUCCESS_CODE_MAX = 300;
    /// <summary>
    /// Sent as the rank when advertising, and used as the upper bound of the rank range filter in
    /// the fetch and random search requests.
    /// </summary>
    private const int DEFAULT_MAX_TRADING_RANK = 1;

    /// <summary>
    /// Keeps one TradingOffer per id. A known id is refreshed in place with Load, so earlier
    /// holders of the object see the new data, while an unknown id becomes a new offer. With offers
    /// null, a new offer goes through AddOffer into its seller's list. Otherwise it is appended to
    /// offers and only indexed in allOffers. Returns null when the marketId can't be read.
    /// </summary>
    private TradingOffer    LoadOrCreateOffer(Dictionary<string, object> offerDict, List<TradingOffer> offers = null)
    {
        TradingOffer tradingOffer = null;
        string offerId;
        if (offerDict.TryGetValueOfType(ZOOM_MARKET_ID_KEY, out offerId))
        {
            if (!_cacheData.allOffers.TryGetValue(offerId, out tradingOffer))
            {
                tradingOffer = TradingOffer.CreateOffer(offerId, offerDict);
                if (offers == null)
                {
                    AddOffer(tradingOffer);
                }
                else
                {
                    offers.Add(tradingOffer); // Our caller will handle adding to the offer list correctly
                    _cacheData.allOffers[tradingOffer.id] = tradingOffer;
                }
            }
            else
            {
                // An existing offer is not appended to offers here; FetchOffersByZids adds it
                // afterwards, after its own Contains check.
                tradingOffer.Load(offerDict);
            }
        }
        return tradingOffer;
    }

    /// <summary>
    /// Creates and stores an empty list on first use. The returned list is therefore always the one
    /// held in zidToOfferList, and Adds on it update the cache directly. A null zid makes the
    /// dictionary lookup throw ArgumentNullException.
    /// </summary>
    private List<TradingOffer>  GetOffersListOrCreate(string zid)
    {
        List<TradingOffer> offers = null;
        if (!_cacheData.zidToOfferList.TryGetValue(zid, out offers))
        {
            List<TradingOffer> newOfferList = new List<TradingOffer>(0);
            _cacheData.zidToOfferList[zid] = newOfferList;
            offers = newOfferList;
        }
        return offers;
    }

    /// <summary>
    /// Walks backwards because LocallyDeleteOffer removes from this same list; walking forwards
    /// would skip the element after each removal. Rewarded or deleted offers are dropped without
    /// unwatching.
    /// </summary>
    private void    RemoveClosedOffers(List<TradingOffer> offers)
    {
        for (int index = offers.Count - 1; index >= 0; --index)
        {
            var offer = offers[index];
            if (offer.IsRewarded || offer.IsDeleted)
            {
                LocallyDeleteOffer(offer, false, offers);
            }
        }
    }

    /// <summary>
    /// Fetches the marketplace offers of the given user.
    /// </summary>
    public void FetchOffersByZids(List<string> zids, bool forceRefresh, UsersProc onSuccess, HandleGenericFailure onFailure = null, bool watchOffers = false)
    {
        // Serves sellers from the cache where it can and fetches the rest in one POST. The zids
        // list passed in is changed, since served zids are taken out of it. Cached and fetched
        // results meet in the same users map handed to onSuccess.
        string URL  = string.Format(USERS_OFFERS_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId);
        string type = VERB_POST;
        
        // Zids with no offers on the server never become keys, so callers can't count on every
        // requested zid being present.
        Dictionary<string, List<TradingOffer>> users = new Dictionary<string, List<TradingOffer>>();
        // Find if we already have data on these zids and remove cached zids first
        if (!forceRefresh)
        {
            // Walks backwards so the swap-remove below touches only slots already visited. With
            // zids [a, b, c] and b cached: index 2 checks c, then at index 1 c moves into slot 1
            // and the last slot goes, giving [a, c]. Index 0 is visited next, so c is not checked
            // twice.
            for (int zidIndex = zids.Count - 1; zidIndex >= 0; --zidIndex)
            {
                string currentZid = zids[zidIndex];
                List<TradingOffer> currentOfferList = null;
                bool shouldRefresh = false;
                if (_cacheData.zidToOfferList.TryGetValue(currentZid, out currentOfferList))
                {
                    // Here true means the seller is served from the cache. A seller whose only
                    // cached offer is in advertisedOffers stays in zids and is fetched from the
                    // server.
                    shouldRefresh = true;
                    if (currentOfferList.Count == 1 && _cacheData.advertisedOffers.Contains(currentOfferList[0])) // this is the do-not-advertise test
                    {
                        shouldRefresh = false;
                    }
                    else
                    {
                        RemoveClosedOffers(currentOfferList);
                    }
                }
                if (shouldRefresh)
                {
                    users[currentZid] = currentOfferList;
                    // Move the zid out of the list so that we don't fetch it again
                    if (zidIndex < zids.Count - 1) // Not last index, replace
                    {
                        zids[zidIndex] = zids[zids.Count - 1];
                        zids.RemoveAt(zids.Count - 1);
                    }
                    else // Last index, just remove
                    {
                        zids.RemoveAt(zids.Count - 1);
                    }
                }
            }
        }
        // Now check if we have any remaining zids to fetch from the server
        if (zids.Count > 0)
        {
            Dictionary<string, object> payload = new Dictionary<string, object>();
            payload["playerIds"] = zids; // This is an array of zids, which we'll do a fetch for instead of one-by-one
            List<string> filters = new List<string>();
            payload["filters"] = filters;

            // Filters are comma-joined strings. The first is a rank range from 0 to
            // DEFAULT_MAX_TRADING_RANK, "range,rank,0,1". The second is a state range from the
            // integer value of OPEN to that of DENIED.
            filters.Add("range,rank,0," + DEFAULT_MAX_TRADING_RANK);
            filters.Add("range,state," + (int)TradingOffer.State.OPEN + "," + (int)TradingOffer.State.DENIED);

            Action<HTTP.Response> success = delegate (HTTP.Response response)
            {
                // Each element is read as one seller's dictionary whose DATA_KEY list holds that
                // seller's offers.
                List<object> dataObj = ExtractListDataFromResponse(response);
                List<TradingOffer> offersToWatch = new List<TradingOffer>();
                List<TradingOffer> offersToUnWatch = new List<TradingOffer>();
                // Ids seen in the current seller's response. The set is cleared for each seller
                // and then used to drop cached offers the server no longer returned.
                HashSet<string> tempOffers = new HashSet<string>();
                for (int i = 0, iMax = dataObj.Count; i < iMax; ++i)
                {
                    Dictionary<string, object> tempUserObj = dataObj[i] as Dictionary<string, object>;
                    List<object> rawOfferList = tempUserObj.GetList<object>(DATA_KEY);
                    tempOffers.Clear();
                    List<TradingOffer> offers = null;
                    string zid = null;
                    for (int j = 0, jMax = rawOfferList.Count; j < jMax; ++j)
                    {
                        Dictionary<string, object> offerObj = rawOfferList[j] as Dictionary<string, object>;
                        // The seller comes from the first offer's ownerId, and that seller's
                        // cached list is reused. An empty offer array leaves offers and zid null,
                        // so that seller is neither pruned nor reported.
                        if (offers == null)
                        {
                            string owner = offerObj["ownerId"] as string;
                            offers = GetOffersListOrCreate(owner);
                            zid = owner; // speed optimization
                        }
                        // Passing offers means a new offer is appended to this list here rather
                        // than through AddOffer, while a known offer is reloaded in place.
                        TradingOffer tradingOffer = LoadOrCreateOffer(offerObj, offers);
                        // Unwatched offers are gathered here but only watched when watchOffers is
                        // true.
                        if (!tradingOffer.watched)
                        {
                            offersToWatch.Add(tradingOffer);
                        }
                        // For the local player, an id pending collection skips tempOffers, so the
                        // pruning loop below takes it out of the list again. An id pending
                        // creation is confirmed by showing up here and leaves the pending set.
                        if (zid == PlayerId)
                        {
                            if (_cacheData.pendingCollectOffers.Contains(tradingOffer.id))
                            {
                                continue; // Don't add it to a list, we deleted it locally without telling the server yet
                            }
                            else if (_cacheData.pendingCreateOffers.ContainsKey(tradingOffer.id))
                            {
                                _cacheData.pendingCreateOffers.Remove(tradingOffer.id);
                            }
                        }
                        tempOffers.Add(tradingOffer.id);
                        // This guard stops duplicates, since LoadOrCreateOffer has already
                        // appended any newly created offer to this list.
                        if (!offers.Contains(tradingOffer))
                        {
                            offers.Add(tradingOffer);
                        }
                    }
                    // Now removed offers that were missing for that user
                    if (offers != null)
                    {
                        for (int j = offers.Count - 1; j >= 0; --j) // Can't iterate forwards and remove from the same list, boo!
                        {
                            var tradingOffer = offers[j];
                            // Each cached offer the response left out is queued for unwatching and
                            // removed locally without its own unwatch call. The queued unwatch
                            // runs only when watchOffers is true.
                            if (!tempOffers.Contains(tradingOffer.id))
                            {
                                offersToUnWatch.Add(tradingOffer);
                                LocallyDeleteOffer(tradingOffer, false, offers);
                            }
                        }
                    }
                    // A fetched seller's entry replaces any cached entry already placed in users
                    // under the same zid.
                    if (!string.IsNullOrEmpty(zid) && offers != null)
                    {
                        if (users.ContainsKey(zid))
                        {
                            users[zid] = offers;
                        }
                        else
                        {
                            users.Add(zid, offers);
                        }
                    }
                }
                // Watch the new offers
                if (watchOffers)
                {
                    UnWatchOffers(offersToUnWatch);
                    WatchOffers(offersToWatch);
                }
                if (onSuccess != null)
                {
                    onSuccess(users);
                }
            };
            
            Action<HTTP.Response> failure = delegate (HTTP.Response response)
            {
                HandleGenericFailureCallback(onFailure, response, "FetchUser");
            };
            
            ZgCallHelper(URL, type, payload, success, failure);
        }
        else
        {
            // When every zid was served from the cache, onSuccess runs before this method returns
            // and no request is sent.
            if (onSuccess != null)
            {
                onSuccess(users);
            }
        }

    }

    /// <summary>
    /// onSuccess is called without a null check, so it must not be null. An empty map gives it a
    /// null list. A map that has entries but not this zid makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public void FetchOffersByZid(string zid, bool forceRefresh, UserProc onSuccess, HandleGenericFailure onFailure = null)
    {
        List<string> zids = new List<string>();
        zids.Add(zid);
        FetchOffersByZids(zids, forceRefresh, delegate(Dictionary<string, List<TradingOffer>> zidToOffers)
        {
            List<TradingOffer> offers = null;
            if (zidToOffers != null && zidToOffers.Count > 0 && zidToOffers.Count >= 1)
            {
                offers = zidToOffers[zid];
            }
            onSuccess(zid, offers);
        }, 
        onFailure);
    }

    /// <summary>
    /// Runs a search that may span several pages, with the paging state kept inside the
    /// ITradingSearch object. Next is called once per reply, and its return value only decides
    /// whether to continue. The follow-up call reuses the same search object and reads QueryId and
    /// GetParams again.
    /// </summary>
    public void Search(ITradingSearch search, System.Action<ITradingSearch> onFailure, bool watchOffers = false)
    {
        if (search == null)
        {
            return;
        }

        string URL  = string.Format(SEARCH_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId);
        string type = VERB_POST;
        
        Dictionary<string, object> payload = new Dictionary<string, object>();
        payload[SEARCH_QUERY_KEY] = search.QueryId;
        Dictionary<string, object> queryParams = search.GetParams();
        payload["params"] = queryParams;

        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            // ZgCallHelper routes a null response to the failure closure, so response is always
            // set here; its data object carries the markets list of raw offer records.
            Dictionary<string, object> responseData = ExtractDataFromResponse(response);
            if (responseData != null)
            {
                var searchResultsList = responseData.GetList(SEARCH_RESPONSE_MARKETS_KEY);
                if (searchResultsList != null)
                {
                    for (int i = 0, iMax = searchResultsList.Count; i < iMax; ++i)
                    {
                        // Once the search reports complete, the remaining records on this page are
                        // neither cached nor passed on.
                        if (search.IsComplete())
                        {
                            break;
                        }
                        Dictionary<string, object> offerObj = searchResultsList[i];
                        // Without an offers list, every new search result is filed into its
                        // seller's list in zidToOfferList through AddOffer.
                        TradingOffer tradingOffer = LoadOrCreateOffer(offerObj);
                        search.ProcessResult(tradingOffer);
                    }
                }
            }

            ITradingSearch next = search.Next();
            // Only the final reply triggers WatchOffers and OnSuccess, using the full result list
            // from GetResults.
            if (search.IsComplete() || next == null)
            {
                List<TradingOffer> offers = search.GetResults();
                if (watchOffers && offers != null)
                {
                    WatchOffers(offers);
                }
                search.OnSuccess();
            }
            else
            {
                // The follow-up request carries the same watchOffers setting.
                Search(search, onFailure, watchOffers);
            }
        };
        
        // onFailure runs before the search's own OnFailure. A failed page ends the whole chain
        // with no retry.
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            if (onFailure != null)
            {
                onFailure(search);
            }
            search.OnFailure();
            LogFailedResponse(response, "Search");
        };
        
        ZgCallHelper(URL, type, payload, success, failure);
    }

    /// <summary>
    /// Pages over players rather than offers. Each reply's DATA_KEY list holds players, and each
    /// player holds its own DATA_KEY list of offers.
    /// </summary>
    public void SearchRandomOffers(ITradingSearch search, System.Action<ITradingSearch> onFailure, bool watchOffers = false)
    {
        if (search == null)
        {
            return;
        }
        
        string URL = string.Format(RANDOM_USERS_OFFERS_URL, Legacy.Wellezo.Dravalin.WellezoConstants.AppId);
        string type = VERB_POST;
        
        Dictionary<string, object> payload = new Dictionary<string, object>();
        payload[SEARCH_QUERY_KEY] = search.QueryId;
        Dictionary<string, object> queryParams = search.GetParams();
        payload["params"] = queryParams;
        List<string> filters = new List<string>();
        payload["filters"] = filters;
        // Unlike FetchOffersByZids, state is filtered with a single term equal to OPEN rather than
        // a range.
        filters.Add("range,rank,0," + DEFAULT_MAX_TRADING_RANK);
        filters.Add("term,state," + (int)TradingOffer.State.OPEN);

        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            // Parses the body here rather than through ExtractDataFromResponse, because data is a
            // list of players and not an object.
            Dictionary<string, object> dict = Json.Deserialize(response.Text) as Dictionary<string, object>;

            int numUsersWithoutOffers = 0;
            if (dict != null)
            {
                var searchResultsListUsers = dict.GetList(DATA_KEY);
                if (searchResultsListUsers != null)
                {
                    for (int i = 0, iMax = searchResultsListUsers.Count; i < iMax; ++i)
                    {
                        Dictionary<string, object> offersPerUser = searchResultsListUsers[i];
                        List<Dictionary<string, object>> offerData = offersPerUser.GetList(DATA_KEY);
                        // A player who returned an empty offer array adds to the count that
                        // decides below whether another request is sent.
                        if(offerData.Count == 0)
                            numUsersWithoutOffers++;

                        for(int j = 0; j < offerData.Count; j++)
                        {
                            Dictionary<string, object> offerObj = offerData[j];
                            TradingOffer tradingOffer = LoadOrCreateOffer(offerObj);
                            search.ProcessResult(tradingOffer);
                        }
                    }
                }
            }
            
            ITradingSearch next = search.Next();
            if (search.IsComplete() || next == null)
            {
                // The chain ends only on a page where every player had offers. With 5 players of
                // whom 2 are empty, SetNewNumSearch(2) is called and another page is requested
                // even when the search says it is complete.
                if(numUsersWithoutOffers == 0 )
                {
                    List<TradingOffer> offers = search.GetResults();
                    if (watchOffers && offers != null)
                    {
                        WatchOffers(offers);
                    }
                    search.OnSuccess();
                    return;
                } 
            }  

            if (numUsersWithoutOffers > 0)
            {
                search.SetNewNumSearch(numUsersWithoutOffers);
            }
            // This also runs with a count of 0 when the search is not complete and Next is
            // non-null, which just continues the paging.
            SearchRandomOffers(search, onFailure, watchOffers);
        };
        
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            if (onFailure != null)
            {
                onFailure(search);
            }
            search.OnFailure();
            LogFailedResponse(response, "Search");
        };
        
        ZgCallHelper(URL, type, payload, success, failure);
    }

    /// <summary>
    /// Sends one low-priority PUT for each offer not yet marked watched. The flag becomes true only
    /// on success, so an offer can be requested twice if this runs again before the first reply.
    /// offer is declared inside the loop, so each closure sets the flag on its own offer.
    /// </summary>
    private void    WatchOffers(List<TradingOffer> offersToWatch)
    {
        for (int i = 0, iMax = offersToWatch.Count; i < iMax; ++i)
        {
            var offer = offersToWatch[i];
            if(offer.watched)
                continue;

            string URL  = string.Format(WATCH_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
            string type = VERB_PUT;
            
            Action<HTTP.Response> success = delegate (HTTP.Response response)
            {
                offer.watched                    = true;
            };

            Action<HTTP.Response> failure = delegate (HTTP.Response response)
            {
                LogFailedResponse(response, "Watch");
            };
            
            ZgCallHelper(URL, type, null, success, failure, true);
        }
    }

    /// <summary>
    /// Sends the DELETE whatever the current watched flag is, unlike WatchOffers, which skips
    /// offers already watched. The flag becomes false only on success.
    /// </summary>
    private void    UnWatchOffer(TradingOffer offer)
    {
        string URL  = string.Format(UNWATCH_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
        string type = VERB_DELETE;

        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            offer.watched                    = false;
        };
        
        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            LogFailedResponse(response, "UnWatch");
        };
        
        ZgCallHelper(URL, type, null, success, failure, true);
    }

    /// <summary>
    /// callback runs after the reply whether it succeeded or failed, so it signals that the request
    /// finished, not that it succeeded. The request goes out at low priority.
    /// </summary>
    public void FollowPlayer(string MemberId, System.Action callback = null)
    {
        string URL  = string.Format(FOLLOW_PLAYER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, MemberId);
        string type = VERB_PUT;

        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
           if( callback != null )
           {
                callback();
           }
        };

        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            LogFailedResponse(response, "Auction Market Follow");
            if( callback != null )
            {
                callback();
            }
        };

        ZgCallHelper(URL, type, null, success, failure, true);
    }

    /// <summary>
    /// The set is copied into a list for the memberIds payload; a null set makes ToList throw
    /// before any request is made.
    /// </summary>
    public void FollowPlayers(HashSet<string> memberIds, System.Action callback = null)
    {
        string URL  = string.Format(FOLLOW_PLAYERS_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId);
        string type = VERB_PUT;

        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
           if( callback != null )
           {
                        callback();
           }
        };

        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            LogFailedResponse(response, "Auction Market Follow Players");
            if( callback != null )
            {
                callback();
            }
        };

        Dictionary<string, object> payload = new Dictionary<string, object>();
        payload.Add("memberIds", memberIds.ToList());

        ZgCallHelper(URL, type, payload, success, failure, true);
    }

    /// <summary>
    /// Uses the same path as FollowPlayers with DELETE and no body. Unlike the follow calls, it is
    /// sent at normal priority.
    /// </summary>
    public void UnFollowAll(System.Action callback = null)
    {
        string URL  = string.Format(UNFOLLOW_ALL_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId);
        string type = VERB_DELETE;

        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            if( callback != null )
            {
                callback();
            }
        };

        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            LogFailedResponse(response, "Auction Market UnFollow");

            if( callback != null )
            {
                callback();
            }
        };

        ZgCallHelper(URL, type, null, success, failure);
    }

    /// <summary>
    /// Hands the raw response to callback on both outcomes, so the callback must tell them apart
    /// itself; on failure the response may be null.
    /// </summary>
    public void ViewMarketMapping(Action<HTTP.Response> callback = null)
    {
        string URL  = string.Format(VIEW_MARKET_MAPPINGS_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId);
        string type = VERB_GET;

        Action<HTTP.Response> success = delegate (HTTP.Response response)
        {
            if( callback != null )
            {
                callback(response);
            }
        };

        Action<HTTP.Response> failure = delegate (HTTP.Response response)
        {
            LogFailedResponse(response, "Auction Market UnFollow");

            if( callback != null )
            {
                callback(response);
            }
        };

        ZgCallHelper(URL, type, null, success, failure);
    }

    /// <summary>
    /// A null list is ignored; each element gets its own UnWatchOffer request.
    /// </summary>
    public void     UnWatchOffers(List<TradingOffer> offersToWatch)
    {
        if (offersToWatch == null)
        {
            return;
        }
        for (int i = 0, iMax = offersToWatch.Count; i < iMax; ++i)
        {
            UnWatchOffer(offersToWatch[i]);
        }
    }
    /////////////////////////////////////////////////////////////
    //  PERSISTENCE OPERATIONS START HERE!

    private void    SchedulePendingCreations()
    {
        // Each call adds one more subscription, and each Destroy removes only one, so call this
        // once per Initialize.
        SVEngineNotifications.GameDidLoad += RePostPendingCreateOffers;
    }
    
    /// <summary>
    /// Subscribes the resend of pending collections the same way; the same single-subscription rule
    /// applies.
    /// </summary>
    private void    SchedulePendingCollections()
    {
        SVEngineNotifications.GameDidLoad += ReCollectPendingOffers;
    }

    /// <summary>
    /// Requeue any offer creations that happened after the last data save
    /// </summary>
    private void    RePostPendingCreateOffers()
    {
        // Works from a ToList snapshot because the reply closures remove entries from
        // pendingCreateOffers. Unlike PostOffer there are no caller callbacks or failure
        // notification here, and the entry is dropped on failure as well as on success.
        foreach (var kvp in _cacheData.pendingCreateOffers.ToList())
        {
            TradingOffer offer = kvp.Value;

            // Auction service Info
            string URL  = string.Format(CREATE_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offer.id);
            string type = VERB_PUT;
            Dictionary<string, object> payload = offer.Save();
            payload[STYLE_KEY] = STYLE_VALUE_NORMAL;
            
            // Success
            Action<HTTP.Response> success = delegate (HTTP.Response response)
            {
                _cacheData.pendingCreateOffers.Remove(offer.id);
                AddOffer(offer);
            };
            
            // Failure
            Action<HTTP.Response> failure = delegate (HTTP.Response response)
            {
                LogFailedResponse(response, "CreateOffer");
                _cacheData.pendingCreateOffers.Remove(offer.id);
            };
            
            // Do it
            ZgCallHelper(URL, type, payload, success, failure);
        }
    }

    /// <summary>
    /// Requeue any offer collections that happened after the last data save
    /// </summary>
    private void    ReCollectPendingOffers()
    {
        // Each pending id is sent again. An id leaves the set only on success, so failed ones wait
        // for the next GameDidLoad.
        foreach (string offerId in _cacheData.pendingCollectOffers)
        {
            // Auction server stuff
            var capturedOfferId = offerId; // So the closure can use it correctly
            string URL  = string.Format(REWARD_OFFER_URL,    Legacy.Wellezo.Dravalin.WellezoConstants.AppId, PlayerId, offerId);
            string type = VERB_POST;
            
            // Success
            Action<HTTP.Response> success = delegate (HTTP.Response response)
            {
                _cacheData.pendingCollectOffers.Remove(capturedOfferId);
            };
            
            // Failure
            Action<HTTP.Response> failure = delegate (HTTP.Response response)
            {
                LogFailedResponse(response, "ReCollectPendingOffers");
            };
            
            ZgCallHelper(URL, type, null, success, failure);
        }
    }

    /// <summary>
    /// Central request path for every call in this class. A new WellezoHttpCall component is added
    /// to the DRAVALINComponent singleton's GameObject for each request. That component is
    /// destroyed after the outcome callback, or at once when there is no session. Without a session
    /// the failure callback receives null before this method returns.
    /// </summary>
    private void    ZgCallHelper(string url, string methodType, Dictionary<string, object> payload, Action<HTTP.Response> successCallback, Action<HTTP.Response> failureCallback, bool lowPriority = false)
    {
        var request = DRAVALINComponent.Singleton.gameObject.AddComponent<WellezoHttpCall>();
        request.lowPriority = lowPriority;
        // An empty url returns before either callback runs, so a caller waiting on onSuccess or
        // onFailure hears nothing.
        if (url.IsNullOrEmpty())
        {
            return;
        }
        try
        {
            DapiClientV2 dapiClientV2 = DapiClientV2.Singleton;
            if (dapiClientV2.CurrentSessionObject == null)
            {
                if (failureCallback != null)
                {
                    failureCallback(null);
                }
                GameObject.Destroy(request);
                return;
            }

            // SnId is cast to int and written as its decimal number; a value of 3 becomes "3".
            var snId = string.Format("{0}", (int)dapiClientV2.CurrentSessionObject.SnId);
            
            // The app id, zid, token and SnId go into the custom x-authorization headers, and the
            // token also goes into a standard Authorization header as "Token " followed by the
            // token.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["x-authorization-appid"] = Legacy.Wellezo.Dravalin.WellezoConstants.AppId;
            headers["x-authorization-zid"] = dapiClientV2.CurrentSessionObject.Zid.ToString();
            headers["x-authorization-token"] = dapiClientV2.CurrentSessionObject.SessionToken;
            headers["x-authorization-snid"] = snId;
            headers["Authorization"] = "Token " + dapiClientV2.CurrentSessionObject.SessionToken;
            headers["Content-Type"] = "application/json";
            headers["Accept"] = "application/json";
            
            // The templates' fixed host prefix is replaced with WellezoConstants.AuctionUrl here,
            // so pointing at another server needs no change to the templates.
            url = url.Replace("https://api.marketplace.example", Legacy.Wellezo.Dravalin.WellezoConstants.AuctionUrl);
            // Call Wellezo
            request.ZGCall(url, payload, headers, methodType, delegate (HTTP.Request r)
            {
                // A null request object is treated as a failure with a null response.
                if(r == null){
                    if (failureCallback != null)
                    {
                        failureCallback(null);
                    }
                }else{
                    var response = r.response;
                    // A missing response or a status outside 200 to 300 goes to failureCallback,
                    // which is why every failure handler must cope with a null response.
                    if (response == null || response.status < SUCCESS_CODE_MIN || response.status > SUCCESS_CODE_MAX)
                    {
                        if (failureCallback != null)
                        {
                            failureCallback(response);
                        }
                    }
                    else
                    {
                        if (successCallback != null)
                        {
                            successCallback(response);
                        }
                    }
                }
                // Each call adds its own WellezoHttpCall component, and that component is
                // destroyed once the outcome callback has run.
                GameObject.Destroy(request);
            });
        }
        catch (Exception)
        {
            // An exception while building or starting the request destroys the component and
            // reports failure with a null response.
            if(request != null)
                GameObject.Destroy(request);
            if (failureCallback != null)
            {
                failureCallback(null);
            }
        }
    }

    /// <summary>
    /// Returns the DATA_KEY object of the parsed body. It returns null for a null response, a body
    /// that is not a JSON object, or a data value that is not an object.
    /// </summary>
    private Dictionary<string, object> ExtractDataFromResponse(HTTP.Response response)
    {
        Dictionary<string, object> data = null;

        if (response != null)
        {
            Dictionary<string, object> dict = Json.Deserialize(response.Text) as Dictionary<string, object>;

            if (dict != null)
            {
                data = dict[DATA_KEY] as Dictionary<string, object>;
            }
        }

        return data;
    }

    /// <summary>
    /// Same as ExtractDataFromResponse, but data must be a JSON array; any other data value gives
    /// null.
    /// </summary>
    private List<object> ExtractListDataFromResponse(HTTP.Response response)
    {
        List<object> data = null;
        
        if (response != null)
        {
            Dictionary<string, object> dict = Json.Deserialize(response.Text) as Dictionary<string, object>;
            if (dict != null)
            {
                data = dict[DATA_KEY] as List<object>;
            }
        }
        
        return data;
    }

    /// <summary>
    /// Failures that ZgCallHelper reports with a null response, such as a missing session or an
    /// exception, also give null here. Callers may therefore receive a null AuctionError.
    /// </summary>
    private Dictionary<string, object> ExtractErrorDataFromResponse(HTTP.Response response)
    {
        Dictionary<string, object> data = null;

        if (response != null)
        {
            Dictionary<string, object> dict = Json.Deserialize(response.Text) as Dictionary<string, object>;
            object errorValue;
            if (dict != null && dict.TryGetValue("error_data", out errorValue))
            {
                // Error details are read from error_data; a missing key gives null.
                data = errorValue as Dictionary<string, object>;
            }
        }

        return data;
    }

    /// <summary>
    /// An AuctionError is built only when error_data exists, so onFailure can receive null. A null
    /// onFailure counts as not handled, and the handled result becomes the silent flag for logging.
    /// </summary>
    private void    HandleOfferFailureCallback(HandleOfferFailure onFailure, TradingOffer offer, HTTP.Response response, string method)
    {
        Dictionary<string, object> errorObj = ExtractErrorDataFromResponse(response);
        AuctionError errorData = null;
        if (errorObj != null)
        {
            errorData = new AuctionError(errorObj);
        }
        bool handled = onFailure != null && onFailure(offer, errorData);
        LogFailedResponse(response, method, handled);
    }

    /// <summary>
    /// Same flow as HandleOfferFailureCallback for requests that are not tied to one offer.
    /// </summary>
    private void    HandleGenericFailureCallback(HandleGenericFailure onFailure, HTTP.Response response, string method)
    {
        Dictionary<string, object> errorObj = ExtractErrorDataFromResponse(response);
        AuctionError errorData = null;
        if (errorObj != null)
        {
            errorData = new AuctionError(errorObj);
        }
        bool handled = onFailure != null && onFailure(errorData);
        LogFailedResponse(response, method, handled);
    }

    /// <summary>
    /// Uses the response body as the message text, or a fixed message naming callingMethod when
    /// there is no response.
    /// </summary>
    private void    LogFailedResponse(HTTP.Response response, string callingMethod, bool silent = false)
    {
        string output = (response != null) ? response.Text : callingMethod + " failed, empty response from Auction Service.";
    }

    /// <summary>
    /// Releases an unreserved user. If not reserved, locally flush all offers for that user and fetch new data next time
    /// </summary>
    /// <param name="zid">Zid.</param>
    public void     ReleaseUnreservedUser(string zid)
    {
        // The local player and every zid in reservedUserList are never released. Offers are
        // removed back to front, for the same reason as in RemoveClosedOffers, and then the entry
        // is dropped so the next FetchOffersByZids for this zid goes to the server. Clear also
        // empties the list object that any earlier onSuccess caller still holds.
        if (!_cacheData.reservedUserList.Contains(zid) && zid != PlayerId)
        {
            List<TradingOffer> offerList = null;
            if (_cacheData.zidToOfferList.TryGetValue(zid, out offerList))
            {
                for (int i = offerList.Count - 1; i >= 0; --i)
                {
                    TradingOffer offer = offerList[i];
                    LocallyDeleteOffer(offer, false, offerList);
                }
                _cacheData.zidToOfferList.Remove(zid);
                offerList.Clear();
            }
        }
    }

    /// <summary>
    /// Removes the offer from allOffers and from its seller list, either the list passed in or the
    /// one found by sellerZid. The empty-list check runs before the offer itself is removed, so
    /// removing a seller's last offer leaves an empty list in zidToOfferList. FetchOffersByZids
    /// without forceRefresh then serves that seller from the cache as having no offers.
    /// </summary>
    private void    LocallyDeleteOffer(TradingOffer offer, bool unWatch = false, List<TradingOffer> offers = null)
    {
        if (offer == null || offer.id.IsNullOrEmpty())
        {
            return;
        }
        if (_cacheData != null)
        {
            if (_cacheData.allOffers != null && offer.id.IsNotNullOrEmpty() && _cacheData.allOffers.ContainsKey(offer.id))
            {
                _cacheData.allOffers.Remove(offer.id);
            }
            
            // A list passed in is taken as the offer's list, and no lookup by sellerZid is made.
            if (offers != null) // No need to look this up, we already know what list this one is in
            {
            }
            else if (offer.sellerZid.IsNotNullOrEmpty() && _cacheData.zidToOfferList != null && _cacheData.zidToOfferList.ContainsKey(offer.sellerZid))
            {
                offers = _cacheData.zidToOfferList[offer.sellerZid];
            }
            
            // Do this after the allOffers deletion since we sometimes want to prevent dangling references to this offer
            if (offers != null && offers.Count == 0 && _cacheData.zidToOfferList != null && offer.sellerZid.IsNotNullOrEmpty() && _cacheData.zidToOfferList.ContainsKey(offer.sellerZid))
            {
                _cacheData.zidToOfferList.Remove(offer.sellerZid);
            }
        }
        if (offers != null && offers.Contains(offer))
        {
            offers.Remove(offer);
        }
        // The delete notification is sent even when the offer was in neither collection.
        TradingNotifications.SendDeleteNotification(offer);

        if (unWatch && offer.watched)
        {
            UnWatchOffer(offer);
        }
    }
    
    /// <summary>
    /// Calls to this method are omitted from any build that does not define the UNDEFINED symbol,
    /// and its body is empty in any case.
    /// </summary>
    [Conditional("UNDEFINED")]
    public static void AggressiveValidate(bool condition, string message)
    {
    }
}
