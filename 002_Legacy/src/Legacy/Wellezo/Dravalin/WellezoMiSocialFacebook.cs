/*
 * Connects the game to Facebook through the Facebook Unity SDK: login and logout, the player's
 * profile, friend and invitable-friend lists, app requests, permission checks, story posts and
 * analytics events. The access token and its expiry are kept in Preferences under "facebookToken"
 * and "facebookExpires". Login replays those stored values through _SilentConnect, while
 * EnsureRead runs the SDK login dialog through _ConnectToFacebook. Both report back as JSON
 * through WellezoCallbackHelper to a BFCallback registered earlier, which ends in
 * DRAVALINComponent.Singleton.CallbackComplete or CallbackError for the caller's callbackId. After
 * Login accepts a token, ReceivedFacebookToken loads the profile, resolves a zid and registers a
 * WellezoUsersession, which GetRequests, DeleteRequest, PostStory and HasPermission need before
 * they act. Friend lists, the profile query, login, logout and app requests wait for SDK
 * initialization through RunAfterInit and its shared static queue.
 */
namespace Legacy.Wellezo.Dravalin {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using UnityEngine;
    using Facebook.Unity;
    using Legacy.Wellezo.Dravalin.ZMiniJSON;

    /// <summary>
    /// Implements six WellezoMiSocial channel interfaces over one Facebook connection.
    /// _attemptedAndFailed is the only instance field; every other field is static and shared by
    /// all instances, so a new instance or a Logout resets state seen by the others (oldToken in
    /// particular).
    /// </summary>
    public class WellezoMiSocialFacebook : WellezoMiSocial.IFriendChannel, WellezoMiSocial.IInvitableFriendChannel, WellezoMiSocial.IRequestChannel, WellezoMiSocial.IPostChannel, WellezoMiSocial.IStoryChannel, WellezoMiSocial.IConnectChannel {
        public static bool AskForPublish;
        public const string DEBUG_FILTER = "WellezoMiSocialFacebook";
        /// <summary>
        /// Set by the first failed Login on this instance so that FacebookLoginAttempted(false) is
        /// raised only once per instance. Nothing in this class sets it back to false, so later
        /// failed logins on the same instance still report CallbackError but stay silent on the
        /// event.
        /// </summary>
        private bool _attemptedAndFailed;
        public static bool overrideFallbackToWebLoginBehavior = false;
        /// <summary>
        /// Token whose profile ReceivedFacebookToken last loaded successfully. When the stored
        /// token equals it, the Graph query is skipped and the callback completes at once. The
        /// constructor and Logout empty it, so the next token is always queried again.
        /// </summary>
        private static string oldToken = string.Empty;
        /// <summary>
        /// Starts from WellezoConstants.FacebookAppId and is replaced by SetAppId and _SetAppId;
        /// the FacebookAppId property falls back to the constant if it is null.
        /// </summary>
        private static string facebookAppId = WellezoConstants.FacebookAppId;
        /// <summary>
        /// Only the value 2 has an effect: it adds email to the profile fields requested in
        /// ReceivedFacebookToken and sets the allowFbEmailPerms flag handed to the connect helpers.
        /// The default -1, like any other value, leaves email out of the profile query.
        /// </summary>
        public static int FB_Email_Permission_Variant = -1;
        /// <summary>
        /// Permission name that PostStory checks through HasPermission before it posts anything.
        /// </summary>
        public static string FB_PUBLISH_PERMISSION = "publish_actions";
        public static string FB_FRIENDSLIST_PERMISSION = "user_friends";
        public static string FB_FRIENDSLIST_MAX_REQUEST_SETTING = "FBFriendPermsMaxRequest";
        public static int FBFriendsRequestCount = 0;
        public static bool FBFriendsPermission = true;
        /// <summary>
        /// Becomes true inside the FB.Init callback, after the queued actions have run;
        /// RunAfterInit then calls actions straight away instead of queuing them.
        /// </summary>
        private static bool initialized = false;
        /// <summary>
        /// Actions waiting for FB.Init. A non-empty list while initialized is false means an
        /// FB.Init call is already in progress, so RunAfterInit adds to the list without starting
        /// another.
        /// </summary>
        private static List<Action> callbacksAfterInit = new List<Action>();

        /// <summary>
        /// Raised with true by ReceivedFacebookToken once a session has been added, and with false
        /// by Login at most once per instance when the stored token is missing, incomplete or
        /// rejected.
        /// </summary>
        public static event Action<bool> FacebookLoginAttempted;

        /// <summary>
        /// Clears the shared oldToken, so the first token after a new instance is created always
        /// goes through the full profile query.
        /// </summary>
        public WellezoMiSocialFacebook() {
            oldToken = string.Empty;
        }

        /// <summary>
        /// Public so code outside this class can raise the event too; the null check skips the call
        /// when no handler is subscribed.
        /// </summary>
        public static void RaiseFacebookLoginAttempted(bool success) {
            if (FacebookLoginAttempted != null) {
                FacebookLoginAttempted(success);
            }
        }

        /// <summary>
        /// Raised by EnsureRead when the interactive login fails. The code is the integer stored in
        /// Preferences under "facebookError" (0 when the key is absent), passed as an
        /// invariant-culture string.
        /// </summary>
        public static event FacebookLoginErrorHandler FacebookLoginError;

        protected static void RaiseFacebookLoginError(string errorCode) {
            if (FacebookLoginError != null) {
                FacebookLoginError(errorCode);
            }
        }

        /// <summary>
        /// Raised by the friend and invitable-friend fetches once their retries run out. The code
        /// is -1 with "Bad response from facebook" unless the error body from Facebook supplies a
        /// message and code.
        /// </summary>
        public static event FacebookFriendsErrorHandler FacebookFriendsError;

        protected static void RaiseFacebookFriendsError(int errorCode, string message) {
            if (FacebookFriendsError != null) {
                FacebookFriendsError(errorCode, message);
            }
        }

        /// <summary>
        /// Null-coalescing guard: an empty string stored in facebookAppId is returned as it is, and
        /// only null falls back to the constant.
        /// </summary>
        private static string FacebookAppId {
            get {
                return (facebookAppId ?? WellezoConstants.FacebookAppId);
            }
        }

        /// <summary>
        /// The Conditional attribute removes every call unless the DIAG symbol is defined, and the
        /// arguments at those call sites are not evaluated either.
        /// </summary>
        [Conditional("DIAG")]
        private static void Log(string format, params object[] args) {
            if (args.Length > 0) {
                format = string.Format(format, args);
            }
        }

        /// <summary>
        /// Wraps the caller's callbackId in a BFCallback, registers it with WellezoCallbackHelper
        /// and returns the new key to hand to a helper. Non-null data completes the callbackId and
        /// a non-null errorMessage fails it; both are checked on their own, so a reply carrying
        /// both fires both, and a reply with neither fires nothing.
        /// </summary>
        private string MapCallbackId(string callbackId, string text) {
            BFCallback callback = delegate(Dictionary<string, object> data, string errorMessage) {
                if (data != null) {
                    DRAVALINComponent.Singleton.CallbackComplete(callbackId);
                }
                if (errorMessage != null) {
                    DRAVALINComponent.Singleton.CallbackError(callbackId);
                }
            };
            string callbackKey = WellezoCallbackHelper.AddCallbackObjectToCallbackDictionary(callback);
            return callbackKey;
        }

        /// <summary>
        /// Switches the Facebook app id. The saved id comes from Preferences, or from FacebookAppId
        /// when nothing is saved. If it differs from appId, the Facebook session is logged out
        /// first, and end is passed as both the success and the failure callback, so the new id is
        /// saved either way. Example: saved "A" and new "B" gives a logout and then end; nothing
        /// saved and a constant equal to appId runs end at once.
        /// </summary>
        public static void SetAppId(string appId, Action callback) {
            // Saves the id to Preferences before updating the field and the SDK settings, and
            // calls callback last, so the caller only continues once the new id is in place.
            Action end = delegate {
                Preferences.SetString("facebookAppId", appId);
                Preferences.Save();
                facebookAppId = appId;
                _SetAppId(appId);
                callback();
            };
            string savedAppId = Preferences.GetString("facebookAppId", string.Empty);
            if (string.IsNullOrEmpty(savedAppId)) {
                savedAppId = FacebookAppId;
            }
            if (savedAppId != appId) {
                SVDebugLog.SplunkLogDynamicSampled("WellezoMiSocialFacebook.SetAppId AppId Mismatch: " + savedAppId + " != " + appId, string.Empty, string.Empty, SVDebugLog.SplunkSampleId.WellezoMiSocialFacebook_SetAppId);
                WellezoMiSocial.Logout(ZDKSNID.Facebook, end, end, true);
            } else {
                end();
            }
        }

        /// <summary>
        /// Public entry point for a normal, non-test login with no test user and no app secret.
        /// </summary>
        public void Login(string callbackId) {
            this.Login(callbackId, false, 0, string.Empty);
        }

        /// <summary>
        /// Registers a BFCallback that checks the reply and then starts the connect. Both the test
        /// and the normal branch end in _SilentConnect, which only replays the token saved in
        /// Preferences. The reply fails when data is null, authToken is empty or authTokenExpiry is
        /// empty. Each failure reports CallbackError and raises FacebookLoginAttempted(false) only
        /// on the first failure of this instance. A complete reply goes on to
        /// ReceivedFacebookToken, which decides the final outcome.
        /// </summary>
        private void Login(string callbackId, bool bTest, int iTestUser, string sFBAppSecret) {
            BFCallback callback = delegate(Dictionary<string, object> data, string errorMessage) {
                if (data == null) {
                    SVDebugLog.SplunkLog("WellezoMiSocialFacebook: Got callback from SilentConnect - error " + errorMessage, string.Empty, string.Empty);
                    DRAVALINComponent.Singleton.CallbackError(callbackId);
                    if (!this._attemptedAndFailed) {
                        RaiseFacebookLoginAttempted(false);
                    }
                    this._attemptedAndFailed = true;
                } else {
                    string token = data.GetOrDefault("authToken", string.Empty);
                    if (string.IsNullOrEmpty(token)) {
                        SVDebugLog.SplunkLog("WellezoMiSocialFacebook: Got callback from SilentConnect - token is missing", string.Empty, string.Empty);
                        DRAVALINComponent.Singleton.CallbackError(callbackId);
                        if (!this._attemptedAndFailed) {
                            RaiseFacebookLoginAttempted(false);
                        }
                        this._attemptedAndFailed = true;
                    } else {
                        string expires = data.GetOrDefault("authTokenExpiry", string.Empty);
                        if (string.IsNullOrEmpty(expires)) {
                            SVDebugLog.SplunkLog("WellezoMiSocialFacebook: Got callback from SilentConnect - token expry is missing", string.Empty, string.Empty);
                            DRAVALINComponent.Singleton.CallbackError(callbackId);
                            if (!this._attemptedAndFailed) {
                                RaiseFacebookLoginAttempted(false);
                            }
                            this._attemptedAndFailed = true;
                        } else {
                            // The token and expiry are written back before ReceivedFacebookToken
                            // because that method reads both from Preferences rather than taking
                            // them as parameters.
                            Preferences.SetString("facebookToken", token);
                            Preferences.SetString("facebookExpires", expires);
                            Preferences.Save();
                            ReceivedFacebookToken(callbackId);
                        }
                    }
                }
            };
            // The email flag is true only for permission variant 2.
            bool allowFbEmailPerms = FB_Email_Permission_Variant == 2;
            if (bTest) {
                _TestConnect(WellezoCallbackHelper.AddCallbackObjectToCallbackDictionary(callback), iTestUser, sFBAppSecret, allowFbEmailPerms);
            } else {
                _SilentConnect(allowFbEmailPerms, WellezoCallbackHelper.AddCallbackObjectToCallbackDictionary(callback));
            }
        }

        /// <summary>
        /// Clears oldToken so the next login reloads the profile, drops the cached player name and
        /// picture, and disconnects. Completion or failure reaches the caller through the key made
        /// by MapCallbackId.
        /// </summary>
        public void Logout(string callbackId) {
            oldToken = string.Empty;
            WellezoMiSocial.PlayerName = null;
            WellezoMiSocial.PictureURL = null;
            _DisconnectFromFacebook(this.MapCallbackId(callbackId, "Logout"));
        }

        /// <summary>
        /// Runs the interactive SDK login through _ConnectToFacebook; on success _ConnectToFacebook
        /// has already saved the token and expiry in Preferences. A null reply raises
        /// FacebookLoginError with the stored "facebookError" code before the caller's
        /// CallbackError. This path completes without calling ReceivedFacebookToken, so it creates
        /// no WellezoUsersession.
        /// </summary>
        public void EnsureRead(string callbackId) {
            BFCallback callback = delegate(Dictionary<string, object> data, string errorMessage) {
                if (data == null) {
                    int resultCode = Preferences.GetInt("facebookError", 0);
                    RaiseFacebookLoginError(WellezoConvert.ToStringInvariant(resultCode));
                    DRAVALINComponent.Singleton.CallbackError(callbackId);
                } else {
                    DRAVALINComponent.Singleton.CallbackComplete(callbackId);
                }
            };
            bool allowFbEmailPerms = FB_Email_Permission_Variant == 2;
            _ConnectToFacebook(true, allowFbEmailPerms, WellezoCallbackHelper.AddCallbackObjectToCallbackDictionary(callback));
        }

        /// <summary>
        /// Sends an app request to the given Facebook ids. An empty title or body calls errCb
        /// without opening any dialog. mapOfArgs is encoded to JSON and sent as the request's data
        /// string. In the reply, null data calls errCb, while a missing or empty id list calls
        /// reqCb with an empty list instead of reporting an error.
        /// </summary>
        public void Request(string[] snuids, string title, string body, Dictionary<string, string> mapOfArgs, Action<List<string>> reqCb, Action errCb) {
            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(body)) {
                SVDebugLog.SplunkLogDynamicSampled("WellezoMiSocialFacebook.Request Title and body must not be empty", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.WellezoMiSocialFacebook_Request_TitleBody);
                errCb();
            } else {
                BFCallback callback = delegate(Dictionary<string, object> data, string errorMessage) {
                    if (data == null) {
                        SVDebugLog.SplunkLogDynamicSampled("WellezoMiSocialFacebook.Request Failing to send requests", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.WellezoMiSocialFacebook_Request_Data);
                        errCb();
                    } else {
                        // The fbids list comes from _SendRequestToFacebookFriends, which echoes
                        // the recipient list it was given rather than ids returned by Facebook.
                        List<string> ids = data.GetList<string>("fbids");
                        if ((ids == null) || (ids.Count == 0)) {
                            SVDebugLog.SplunkLogDynamicSampled("WellezoMiSocialFacebook.Request No ids returned", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.WellezoMiSocialFacebook_Request_IdList);
                            reqCb(new List<string>(0));
                        } else {
                            reqCb(ids);
                        }
                    }
                };
                string payload = MarshalUtils.EncodeToJson(mapOfArgs);
                _SendRequestToFacebookFriends(snuids.ToList<string>(), title, body, payload, WellezoCallbackHelper.AddCallbackObjectToCallbackDictionary(callback));
            }
        }

        /// <summary>
        /// Reads the player's pending app requests from the Graph API. A Facebook session with a
        /// non-zero Zid and a session token is required; without it callback gets null at once. The
        /// request goes through a WellezoHttpCall component added to the DRAVALINComponent game
        /// object, and callback gets the reply's "data" list, or null for an HTTP failure, a body
        /// that is not a JSON object or a missing "data" entry.
        /// </summary>
        public void GetRequests(Action<List<object>> callback) {
            WellezoUsersession session = WellezoUsersessionManager.Singleton.GetSession(ZDKSNID.Facebook, false);
            if (((session == null) || (session.Zid == 0L)) || string.IsNullOrEmpty(session.SessionToken)) {
                callback(null);
            } else {
                string url = WellezoConstants.FacebookGraphUrl + session.UserId + "/apprequests";
                url = url + "?access_token=" + session.SessionToken;
                WellezoHttpCall call = DRAVALINComponent.Singleton.gameObject.AddComponent<WellezoHttpCall>();
                call.ZGCallExternalEncodedPayload(url, string.Empty, "GET", delegate(HTTP.Request r) {
                    // Any response with a status below 400 counts as success: 200 goes on to
                    // parsing, while 404 or a missing response gives null.
                    bool success = (r.response != null) && (r.response.status < 400);
                    if (!success) {
                        callback(null);
                    } else {
                        IDictionary res = Json.Deserialize(r.response.Text) as IDictionary;
                        if ((res == null) || (res[(object)"data"] == null)) {
                            callback(null);
                        } else {
                            // The "data" value is passed on as the parser returned it; if it is
                            // not a List<object>, the as-cast makes callback receive null.
                            List<object> data = res[(object)"data"] as List<object>;
                            callback(data);
                            // The component added for this call is removed once the list has been
                            // delivered.
                            UnityEngine.Object.Destroy(call);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Fire-and-forget DELETE of one app request by its id. With no usable Facebook session
        /// nothing is sent and nothing is reported. The response is not examined; it only removes
        /// the WellezoHttpCall component.
        /// </summary>
        public void DeleteRequest(string requestId) {
            WellezoUsersession session = WellezoUsersessionManager.Singleton.GetSession(ZDKSNID.Facebook, false);
            if (((session != null) && (session.Zid != 0L)) && !string.IsNullOrEmpty(session.SessionToken)) {
                string url = WellezoConstants.FacebookGraphUrl + requestId + "?access_token=" + session.SessionToken;
                WellezoHttpCall call = DRAVALINComponent.Singleton.gameObject.AddComponent<WellezoHttpCall>();
                call.ZGCallExternalEncodedPayload(url, string.Empty, "DELETE", delegate(HTTP.Request r) {
                    UnityEngine.Object.Destroy(call);
                });
            }
        }

        /// <summary>
        /// Pages through me/friends and gathers friends into ret, keyed by Facebook id. A page
        /// whose paging has a "next" entry starts the next request at offset + limit with a fresh
        /// retry budget of 5. The last page delivers ret to cacheFriends. A failed page is retried
        /// after 5 seconds at its own offset, up to retry more times; after that
        /// FacebookFriendsError is raised and cacheFriends still gets whatever earlier pages
        /// collected. Example: offset 0 and limit 50 ask for offset=0, and the following page uses
        /// offset=50.
        /// </summary>
        private void CallFriends(Dictionary<string, Dictionary<string, string>> ret, int retry, int offset, int limit, WellezoMiSocial.CacheFriendsCallback cacheFriends) {
            string token = Preferences.GetString("facebookToken", string.Empty);
            // The token comes straight from Preferences rather than from a session, so this fetch
            // does not depend on ReceivedFacebookToken having run.
            string url = WellezoConstants.FacebookGraphUrl + "me/friends?limit=" + limit + "&offset=" + offset + "&fields=id,name,installed&access_token=" + token;
            // oldOffset keeps the offset of this page, so a retry asks for the same page while
            // offset already points at the next one.
            int oldOffset = offset;
            offset += limit;
            RunAfterInit(delegate {
                try {
                    FB.API(url, Facebook.Unity.HttpMethod.GET, delegate (Facebook.Unity.IGraphResult result) {
                        // Shared failure path for a null result, an SDK error, a body that does
                        // not parse to a dictionary or a missing or non-list "data" entry.
                        Action checkDoneCb = delegate {
                            if (retry > 0) {
                                // This class is not a MonoBehaviour, so the delayed retry runs as
                                // a coroutine on the DRAVALINComponent singleton.
                                DRAVALINComponent.Singleton.StartCoroutine(CallLater(5f, delegate {
                                    CallFriends(ret, retry - 1, oldOffset, limit, cacheFriends);
                                }));
                            } else {
                                int code = -1;
                                string message = "Bad response from facebook";
                                if (result.Error != null) {
                                    // The error details are read from the raw body. The code falls
                                    // back to 400 when the error object has no code, and stays -1
                                    // when there is no SDK error or no error object.
                                    Dictionary<string, object> responseObject = (Dictionary<string, object>) Json.Deserialize(result.RawResult);
                                    if (responseObject.ContainsKey("error")) {
                                        Dictionary<string, object> error = responseObject["error"] as Dictionary<string, object>;
                                        if (error != null) {
                                            message = error.GetOrDefault<string>("message", "Error getting friends");
                                            code = error.GetOrDefault("code", 400);
                                        }
                                    }
                                }
                                RaiseFacebookFriendsError(code, message);
                                if (cacheFriends != null) {
                                    cacheFriends(ZDKSNID.Facebook, ret, null);
                                }
                            }
                        };
                        if ((result == null) || (result.Error != null)) {
                            checkDoneCb();
                        } else {
                            Dictionary<string, object> dict = (Dictionary<string, object>) Json.Deserialize(result.RawResult);
                            if ((dict == null) || !dict.ContainsKey("data")) {
                                checkDoneCb();
                            } else {
                                List<object> friends = dict["data"] as List<object>;
                                if (friends == null) {
                                    checkDoneCb();
                                } else {
                                    foreach (object itemAsObj in friends) {
                                        Dictionary<string, object> item = itemAsObj as Dictionary<string, object>;
                                        if ((item != null) && item.ContainsKey("id")) {
                                            string fbid = WellezoConvert.ToStringInvariant(item["id"]);
                                            Dictionary<string, string> data = new Dictionary<string, string>();
                                            // Because entries are keyed by id, a friend listed on
                                            // two pages is stored once, holding the later entry.
                                            ret[fbid] = data;
                                            // The 64 by 64 square picture URL is built from the
                                            // id, since the request asks only for id, name and
                                            // installed.
                                            data["pic"] = WellezoConstants.FacebookGraphUrl + fbid + "/picture?type=square&width=64&height=64";
                                            data["snUid"] = "1:" + fbid;
                                            if (item.ContainsKey("name")) {
                                                data["name"] = WellezoConvert.ToStringInvariant(item["name"]);
                                            }
                                            if (item.ContainsKey("installed")) {
                                                // Only the presence of the "installed" key carries
                                                // meaning; its value is always an empty string.
                                                data["installed"] = string.Empty;
                                            }
                                        }
                                    }
                                    if (dict.ContainsKey("paging")) {
                                        Dictionary<string, object> paging = dict["paging"] as Dictionary<string, object>;
                                        if ((paging != null) && paging.ContainsKey("next")) {
                                            // Returning right after the recursive call keeps
                                            // cacheFriends from firing until the last page.
                                            CallFriends(ret, 5, offset, limit, cacheFriends);
                                            return;
                                        }
                                    }
                                    if (cacheFriends != null) {
                                        cacheFriends(ZDKSNID.Facebook, ret, null);
                                    }
                                }
                            }
                        }
                    }, null);
                } catch (Exception exp) {
                    SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                }
            });
        }

        /// <summary>
        /// Builds the first invitable_friends URL from limit and hands it to the URL-based
        /// overload. Later pages follow the paging "next" URL that Facebook returns, so unlike
        /// CallFriends there is no offset to track.
        /// </summary>
        private void CallInvitableFriends(Dictionary<string, Dictionary<string, string>> ret, int retry, int limit, WellezoMiSocial.CacheInvitableFriendsCallback cacheInvitableFriends) {
            string token = Preferences.GetString("facebookToken", string.Empty);
            string url = WellezoConstants.FacebookGraphUrl + "me/invitable_friends?limit=" + limit + "&fields=id,name,picture&access_token=" + token;
            this.CallInvitableFriends(ret, retry, url, cacheInvitableFriends);
        }

        /// <summary>
        /// Same flow of retries and pages as CallFriends: a failed request is retried with the same
        /// URL after 5 seconds, up to retry more times, and each new page starts again with 5
        /// retries. One difference: once the retries run out, only FacebookFriendsError is raised,
        /// and cacheInvitableFriends is not called.
        /// </summary>
        private void CallInvitableFriends(Dictionary<string, Dictionary<string, string>> ret, int retry, string url, WellezoMiSocial.CacheInvitableFriendsCallback cacheInvitableFriends) {
            RunAfterInit(delegate {
                try {
                    FB.API(url, Facebook.Unity.HttpMethod.GET, delegate (Facebook.Unity.IGraphResult result) {
                        Action checkDoneCb = delegate {
                            if (retry > 0) {
                                DRAVALINComponent.Singleton.StartCoroutine(CallLater(5f, delegate {
                                    this.CallInvitableFriends(ret, retry - 1, url, cacheInvitableFriends);
                                }));
                            } else {
                                int code = -1;
                                string message = "Bad response from facebook";
                                if (result.Error != null) {
                                    Dictionary<string, object> dict = (Dictionary<string, object>) Json.Deserialize(result.RawResult);
                                    if (dict.ContainsKey("error")) {
                                        Dictionary<string, object> error = dict["error"] as Dictionary<string, object>;
                                        if (error != null) {
                                            message = error.GetOrDefault<string>("message", "Error getting friends");
                                            code = error.GetOrDefault("code", 400);
                                        }
                                    }
                                }
                                RaiseFacebookFriendsError(code, message);
                            }
                        };
                        if ((result == null) || (result.Error != null)) {
                            checkDoneCb();
                        } else {
                            Dictionary<string, object> dictRes = (Dictionary<string, object>) Json.Deserialize(result.RawResult);
                            if ((dictRes == null) || !dictRes.ContainsKey("data")) {
                                checkDoneCb();
                            } else {
                                List<object> friends = dictRes["data"] as List<object>;
                                if (friends == null) {
                                    checkDoneCb();
                                } else {
                                    foreach (Dictionary<string, object> dictItem in friends) {
                                        if ((dictItem != null) && dictItem.ContainsKey("id")) {
                                            Dictionary<string, string> data = new Dictionary<string, string>();
                                            string fbid = WellezoConvert.ToStringInvariant(dictItem["id"]);
                                            // The Facebook id is stored as inviteCode, snUid and
                                            // zid alike, and snid is set to the text "1".
                                            data["inviteCode"] = data["snUid"] = data["zid"] = fbid;
                                            data["snid"] = WellezoConvert.ToStringInvariant(1);
                                            if (dictItem.ContainsKey("name")) {
                                                data["name"] = WellezoConvert.ToStringInvariant(dictItem["name"]);
                                            }
                                            if (dictItem.ContainsKey("picture")) {
                                                // The picture URL sits two levels deep, at
                                                // picture.data.url, and is copied only when every
                                                // level is present.
                                                Dictionary<string, object> dictPic = (Dictionary<string, object>) dictItem["picture"];
                                                if (dictPic.ContainsKey("data")) {
                                                    Dictionary<string, object> dictPicData = (Dictionary<string, object>) dictPic["data"];
                                                    if (dictPicData.ContainsKey("url")) {
                                                        data["pic"] = WellezoConvert.ToStringInvariant(dictPicData["url"]);
                                                    }
                                                }
                                            }
                                            // Entries are keyed by the hexadecimal form of the id
                                            // string's hash code, padded to at least four digits
                                            // (a hash of 255 gives "00FF", a negative hash gives
                                            // eight digits). The id itself is kept in the entry's
                                            // values.
                                            ret[fbid.GetHashCode().ToString("X4")] = data;
                                        }
                                    }
                                    if (dictRes.ContainsKey("paging")) {
                                        Dictionary<string, object> paging = dictRes["paging"] as Dictionary<string, object>;
                                        if ((paging != null) && paging.ContainsKey("next")) {
                                            string next = paging["next"] as string;
                                            if (!string.IsNullOrEmpty(next)) {
                                                // Follows Facebook's own "next" URL with a fresh
                                                // retry budget, and returns so the callback fires
                                                // only after the last page.
                                                this.CallInvitableFriends(ret, 5, next, cacheInvitableFriends);
                                                return;
                                            }
                                        }
                                    }
                                    if (cacheInvitableFriends != null) {
                                        cacheInvitableFriends(ZDKSNID.Facebook, ret);
                                    }
                                }
                            }
                        }
                    }, null);
                } catch (Exception exp) {
                    SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                }
            });
        }

        /// <summary>
        /// Each call starts a fresh result dictionary with a budget of 5 retries, so concurrent
        /// fetches do not share entries.
        /// </summary>
        public void Friends(int offset, int limit, WellezoMiSocial.CacheFriendsCallback cacheFriends) {
            Dictionary<string, Dictionary<string, string>> ret = new Dictionary<string, Dictionary<string, string>>();
            this.CallFriends(ret, 5, offset, limit, cacheFriends);
        }

        /// <summary>
        /// Each call starts a fresh result dictionary with a budget of 5 retries per page.
        /// </summary>
        public void InvitableFriends(int limit, WellezoMiSocial.CacheInvitableFriendsCallback cacheInvitableFriends) {
            Dictionary<string, Dictionary<string, string>> ret = new Dictionary<string, Dictionary<string, string>>();
            this.CallInvitableFriends(ret, 5, limit, cacheInvitableFriends);
        }

        /// <summary>
        /// Calls are compiled only when a symbol named UNDEFINED is defined, and the body is empty.
        /// </summary>
        [Conditional("UNDEFINED")]
        private static void Log(string message, string postMessageFormat, params object[] args) {
        }

        /// <summary>
        /// Coroutine that waits the given number of seconds of scaled game time through
        /// WaitForSeconds and then runs callback if it is not null. It has to be started with
        /// StartCoroutine on some MonoBehaviour to run at all.
        /// </summary>
        private IEnumerator CallLater(float seconds, Action callback) {
            yield return new WaitForSeconds(seconds);
            if (callback != null) {
                callback();
            }
        }

        /// <summary>
        /// Turns the token saved in Preferences into a game session. It fails when the token or
        /// expiry is empty, and completes at once when the token equals oldToken. Otherwise it asks
        /// the Graph "me" endpoint for the profile, maps the Facebook id to a zid through
        /// WellezoMiSocial.GetZids, registers a WellezoUsersession and copies the profile into
        /// WellezoMiSocial. Every failing step ends in CallbackError for callbackId.
        /// </summary>
        private static void ReceivedFacebookToken(string callbackId) {
            string token = Preferences.GetString("facebookToken", string.Empty);
            string expires = Preferences.GetString("facebookExpires", string.Empty);
            if (string.IsNullOrEmpty(token)) {
                DRAVALINComponent.Singleton.CallbackError(callbackId);
            } else if (string.IsNullOrEmpty(expires)) {
                DRAVALINComponent.Singleton.CallbackError(callbackId);
            } else if (oldToken == token) {
                DRAVALINComponent.Singleton.CallbackComplete(callbackId);
            } else {
                // Both URLs ask for id, name, gender, age_range and location, and only permission
                // variant 2 adds email.
                string url = (FB_Email_Permission_Variant == 2) ? (WellezoConstants.FacebookGraphUrl + "me?fields=id,name,gender,age_range,email,location&access_token=" + token) : (WellezoConstants.FacebookGraphUrl + "me?fields=id,name,gender,age_range,location&access_token=" + token);
                RunAfterInit(delegate {
                    try {
                        FB.API(url, Facebook.Unity.HttpMethod.GET, delegate (Facebook.Unity.IGraphResult result) {
                            if ((result == null) || (result.Error != null)) {
                                SVDebugLog.SplunkLog("WellezoMiSocialFacebook: Error Getting FB token " + result.Error, string.Empty, string.Empty);
                                DRAVALINComponent.Singleton.CallbackError(callbackId);
                            } else {
                                Dictionary<string, object> dict = (Dictionary<string, object>) Json.Deserialize(result.RawResult);
                                if ((dict == null) || !dict.ContainsKey("id")) {
                                    DRAVALINComponent.Singleton.CallbackError(callbackId);
                                } else {
                                    // An id that is not a string, such as a number, is treated
                                    // like a missing id and fails the login.
                                    string snuid = dict["id"] as string;
                                    if (snuid == null) {
                                        DRAVALINComponent.Singleton.CallbackError(callbackId);
                                    } else {
                                        // ret starts with one empty entry for this player; the
                                        // success callback of GetZids reads the zid from
                                        // ret[snuid]["zid"].
                                        Dictionary<string, Dictionary<string, string>> ret = new Dictionary<string, Dictionary<string, string>>();
                                        ret[snuid] = new Dictionary<string, string>();
                                        WellezoMiSocial.GetZids(ZDKSNID.Facebook, ret, delegate {
                                            string zidStr = ret[snuid]["zid"];
                                            long zid;
                                            // The zid text must parse as a long: "12345" gives
                                            // 12345, while an empty or non-numeric value fails the
                                            // login without creating a session.
                                            if (!long.TryParse(zidStr, out zid)) {
                                                DRAVALINComponent.Singleton.CallbackError(callbackId);
                                            } else {
                                                WellezoUsersession session = new WellezoUsersession(ZDKSNID.Facebook, WellezoConstants.AppId) {
                                                    Zid = zid,
                                                    UserId = snuid,
                                                    SessionToken = token,
                                                    Expires = expires
                                                };
                                                // The session is stored before
                                                // FacebookLoginAttempted(true) is raised, so
                                                // handlers of that event can already look it up, but
                                                // the profile fields below are copied only after
                                                // they run.
                                                WellezoUsersessionManager.Singleton.AddSession(session);
                                                RaiseFacebookLoginAttempted(true);
                                                if (dict.ContainsKey("name")) {
                                                    string name = dict["name"] as string;
                                                    if (!string.IsNullOrEmpty(name)) {
                                                        // Name, gender and location pass through
                                                        // DecodeHtmlChars, while the email is stored as
                                                        // received.
                                                        WellezoMiSocial.PlayerName = WellezoMiSocial.DecodeHtmlChars(name);
                                                    }
                                                }
                                                if (dict.ContainsKey("gender")) {
                                                    string gender = dict["gender"] as string;
                                                    if (!string.IsNullOrEmpty(gender)) {
                                                        WellezoMiSocial.Gender = WellezoMiSocial.DecodeHtmlChars(gender);
                                                    }
                                                }
                                                if (dict.ContainsKey("location")) {
                                                    Dictionary<string, object> locationDict = dict["location"] as Dictionary<string, object>;
                                                    if (locationDict.ContainsKey("name")) {
                                                        string location = WellezoMiSocial.DecodeHtmlChars(locationDict["name"] as string);
                                                        char[] separator = new char[] { ',' };
                                                        // The city is the text before the first comma of the
                                                        // location name, so "Springfield, Illinois" gives
                                                        // "Springfield".
                                                        string[] locationArray = location.Split(separator);
                                                        WellezoMiSocial.City = (locationArray.Length <= 0) ? string.Empty : locationArray[0];
                                                    }
                                                }
                                                if (dict.ContainsKey("age_range")) {
                                                    Dictionary<string, object> rangeDict = dict["age_range"] as Dictionary<string, object>;
                                                    if (rangeDict.ContainsKey("min")) {
                                                        // Convert.ToInt32 accepts any numeric type the JSON
                                                        // parser produced for the age bounds.
                                                        WellezoMiSocial.MinAge = Convert.ToInt32(rangeDict["min"]);
                                                    }
                                                    if (rangeDict.ContainsKey("max")) {
                                                        WellezoMiSocial.MaxAge = Convert.ToInt32(rangeDict["max"]);
                                                    }
                                                }
                                                if (dict.ContainsKey("email")) {
                                                    string email = dict["email"] as string;
                                                    if (!string.IsNullOrEmpty(email)) {
                                                        WellezoMiSocial.Email = email;
                                                    }
                                                }
                                                // The large profile picture URL is built from the id
                                                // rather than read from the response.
                                                WellezoMiSocial.PictureURL = WellezoConstants.FacebookGraphUrl + snuid + "/picture?type=large";
                                                TrackEventActivatedApp();
                                                // oldToken is updated only after the whole chain
                                                // succeeds, so a failed attempt queries the profile
                                                // again next time.
                                                oldToken = token;
                                                DRAVALINComponent.Singleton.CallbackComplete(callbackId);
                                            }
                                        }, delegate {
                                            DRAVALINComponent.Singleton.CallbackError(callbackId);
                                        });
                                    }
                                }
                            }
                        }, null);
                    } catch (Exception exp) {
                        SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                    }
                });
            }
        }

        /// <summary>
        /// Ends the current Facebook session through Logout and reports on callbackId; the perms
        /// string is not read.
        /// </summary>
        public void AddPermissions(string perms, string callbackId) {
            this.Logout(callbackId);
        }

        public void EnsurePost(string callbackId) {
        }

        /// <summary>
        /// Posts a story to the Graph path actionPath. It needs non-empty actionPath, objectType
        /// and objectPath, a network connection and a Facebook session with a non-zero Zid and a
        /// token, then a granted publish permission from HasPermission. Any check that fails calls
        /// callback(false), when a callback is given. The payload joins objectType=objectPath, the
        /// access token and each optional pair with "&amp;": type "item", path "x1" and {a: 1} give
        /// "item=x1&amp;access_token=&lt;token&gt;&amp;a=1".
        /// </summary>
        public void PostStory(string actionPath, string objectType, string objectPath, Action<bool> callback = null, Dictionary<string, string> optionalArgs = null) {
            if ((string.IsNullOrEmpty(actionPath) || string.IsNullOrEmpty(objectType)) || (string.IsNullOrEmpty(objectPath) || !NetStatus.IsOnline())) {
                if (callback != null) {
                    callback(false);
                }
            } else {
                WellezoUsersession session = WellezoUsersessionManager.Singleton.GetSession(ZDKSNID.Facebook, false);
                if ((session == null) || (session.Zid == 0L) || string.IsNullOrEmpty(session.SessionToken)) {
                    if (callback != null) {
                        callback(false);
                    }
                } else {
                    this.HasPermission(FB_PUBLISH_PERMISSION, delegate (bool permission) {
                        if (!permission) {
                            if (callback != null) {
                                callback(false);
                            }
                        } else {
                            string url = WellezoConstants.FacebookGraphUrl + actionPath;
                            string args = objectType + "=" + objectPath + "&access_token=" + session.SessionToken;
                            if (optionalArgs != null) {
                                foreach (KeyValuePair<string, string> pair in optionalArgs) {
                                    args = args + "&" + pair.Key + "=" + pair.Value;
                                }
                            }
                            try {
                                FB.API(url, Facebook.Unity.HttpMethod.POST, delegate (Facebook.Unity.IGraphResult r) {
                                    // Success is a non-null result with an empty or null error
                                    // string; a failure is logged before callback gets the flag.
                                    bool success = (r != null) && string.IsNullOrEmpty(r.Error);
                                    if (!success) {
                                        SVDebugLog.SplunkLog("WellezoMiSocialFacebook.PostStory r.Error=" + r.Error, string.Empty, string.Empty);
                                    }
                                    if (callback != null) {
                                        callback(success);
                                    }
                                }, new Dictionary<string, string> {
                                    { "access_token", session.SessionToken },
                                    { "payload", args }
                                });
                            } catch (Exception exp) {
                                SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                            }
                            WellezoHttpCall wellezoHttpCall = DRAVALINComponent.Singleton.gameObject.AddComponent<WellezoHttpCall>();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Checks whether the session's user has granted one named permission. Offline, or without
        /// a session holding a Zid, a token and a user id, the answer is false without any request.
        /// Otherwise it reads UserId/permissions and answers true only if an entry names this
        /// permission with status "granted". A result with no error and an empty raw body leaves
        /// the answer true, because parsing is skipped.
        /// </summary>
        public void HasPermission(string permission, Action<bool> callback) {
            if (!NetStatus.IsOnline()) {
                if (callback != null) {
                    callback(false);
                }
            } else {
                WellezoUsersession session = WellezoUsersessionManager.Singleton.GetSession(ZDKSNID.Facebook, false);
                if ((((session == null) || (session.Zid == 0L)) || (string.IsNullOrEmpty(session.SessionToken) || string.IsNullOrEmpty(session.UserId))) ) {
                    if (callback != null) {
                        callback(false);
                    }
                } else {
                    string url = WellezoConstants.FacebookGraphUrl + session.UserId + "/permissions";
                    url = url + "?access_token=" + session.SessionToken;
                    try {
                        FB.API(url, Facebook.Unity.HttpMethod.GET, delegate (Facebook.Unity.IGraphResult result) {
                            Dictionary<string, object> hashMap = null;
                            bool hasPermission = (result != null) && (result.Error == null);
                            // The answer is reset to false before parsing, so a body without a
                            // matching entry, or one that fails to parse, gives false.
                            if (hasPermission && !string.IsNullOrEmpty(result.RawResult)) {
                                hasPermission = false;
                                try {
                                    hashMap = (Dictionary<string, object>) Json.Deserialize(result.RawResult);
                                    List<object> dataArray = null;
                                    if ((hashMap != null) && hashMap.ContainsKey("data")) {
                                        dataArray = hashMap["data"] as List<object>;
                                    }
                                    if ((dataArray != null) && (dataArray.Count > 0)) {
                                        for (int i = 0; i < dataArray.Count; i++) {
                                            Dictionary<string, object> perm = dataArray[i] as Dictionary<string, object>;
                                            // Both fields must match exactly:
                                            // {"permission":"publish_actions","status":"declined"}
                                            // does not count as granted for publish_actions.
                                            if ((((perm != null) && perm.ContainsKey("permission")) && ((perm["permission"] as string) == permission)) && (perm.ContainsKey("status") && ((perm["status"] as string) == "granted"))) {
                                                hasPermission = true;
                                                break;
                                            }
                                        }
                                    }
                                } catch {
                                    // A parse exception is logged as a sampled entry, and the
                                    // answer stays false.
                                    SVDebugLog.SplunkLogDynamicSampled("WellezoMiSocialFacebook.HasPermission HasPublishPermission failed to parse permissions results from Facebook", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.WellezoMiSocialFacebook_HasPermission);
                                }
                            }
                            if (callback != null) {
                                callback(hasPermission);
                            }
                        }, null);
                    } catch (Exception exp) {
                        SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Logs the app activation event; ReceivedFacebookToken calls this after every successful
        /// profile load.
        /// </summary>
        public static void TrackEventActivatedApp() {
            LogAppEvent("fb_mobile_activate_app");
        }

        /// <summary>
        /// Logs the tutorial completion event under its fixed event name.
        /// </summary>
        public static void TrackEventCompletedTutorial(string contentId) {
            LogAppEvent("fb_mobile_tutorial_completion");
        }

        /// <summary>
        /// Logs an event under any name the caller passes, with no value and no parameters.
        /// </summary>
        public static void TrackEventByString(string eventName) {
            LogAppEvent(eventName);
        }

        /// <summary>
        /// Every named event ends up here; an exception from the SDK is logged instead of reaching
        /// the caller.
        /// </summary>
        private static void LogAppEvent(string eventName) {
            try {
                FB.LogAppEvent(eventName, null, null);
            } catch (Exception exp) {
                SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Logs a purchase only once the SDK reports it is initialized; before that the purchase is
        /// dropped without being logged. The price is the purchase amount, the four parameters
        /// travel with it under fixed string keys, and any exception from the SDK is swallowed.
        /// </summary>
        public static void TrackEventPurchased(string contentId, string contentType, int count, string currency, float price) {
            if (FB.IsInitialized) {
                Dictionary<string, object> analytics = new Dictionary<string, object>(4);
                analytics.Add("FBAppEventParameterNameContentID", contentId);
                analytics.Add("FBAppEventParameterNameNumItems", count);
                analytics.Add("FBAppEventParameterNameContentType", contentType);
                analytics.Add("FBAppEventParameterNameCurrency", currency);
                try {
                    FB.LogPurchase(price, currency, analytics);
                } catch (Exception) {
                }
            }
        }

        /// <summary>
        /// Handler signature for FacebookFriendsError: the Graph error code (or -1) and its
        /// message.
        /// </summary>
        public delegate void FacebookFriendsErrorHandler(int errorCode, string message);

        /// <summary>
        /// Handler signature for FacebookLoginError; the code arrives as a string.
        /// </summary>
        public delegate void FacebookLoginErrorHandler(string errorCode);

        /// <summary>
        /// Reports a failure in the same JSON envelope the success paths use, with "responseError"
        /// in place of "response", together with the callback key, and hands it to
        /// WellezoCallbackHelper.HandleCallbacks.
        /// </summary>
        private static void HandleFacebookError(string errorMessage, string callbackKey) {
            string json = MarshalUtils.EncodeToJson(new Dictionary<string, object> { 
                    { 
                        "responseError",
                        errorMessage
                    },
                    { 
                        "callbackKey",
                        callbackKey
                    }
                });
            WellezoCallbackHelper.HandleCallbacks(json);
        }

        /// <summary>
        /// Runs callback now if the SDK is initialized, and otherwise queues it. Only the call that
        /// finds the queue empty starts FB.Init; later calls just add to the queue. When FB.Init
        /// finishes, the queued actions run in the order they were added, and only then is
        /// initialized set and the queue cleared. Example: three calls before init start one
        /// FB.Init, and all three run in order inside its callback. An exception thrown by FB.Init
        /// is logged.
        /// </summary>
        private static void RunAfterInit(Action callback) {
            if (!initialized) {
                bool doInit = callbacksAfterInit.Count == 0;
                callbacksAfterInit.Add(callback);
                if (doInit) {
                    try {
                        FB.Init(delegate {
                            foreach (Action cb in callbacksAfterInit) {
                                cb();
                            }
                            initialized = true;
                            callbacksAfterInit.Clear();
                        }, new Facebook.Unity.HideUnityDelegate(OnUnityHidden), null);
                    } catch (Exception exp) {
                        SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                    }
                }
            } else {
                callback();
            }
        }

        /// <summary>
        /// Passed to FB.Init as the SDK's hide-Unity delegate, so each change in whether the game
        /// is hidden is forwarded to WellezoMiSocial.RaiseUnityHidden.
        /// </summary>
        private static void OnUnityHidden(bool hidden) {
            WellezoMiSocial.RaiseUnityHidden(hidden);
        }

        /// <summary>
        /// Reconnects without any SDK call by replaying the token saved in Preferences. An expiry
        /// that is missing or does not parse fails, and so does one less than 0.001 days (about 86
        /// seconds) away. Example: an expiry 10 minutes ahead is about 0.0069 days and passes,
        /// while one 30 seconds ahead is about 0.00035 days and fails. On success the saved token
        /// and the expiry string go back under authToken and authTokenExpiry, the keys Login's
        /// callback reads.
        /// </summary>
        private static void _SilentConnect(bool allowFbEmailPerms, string callbackId) {
            DateTime expires;
            string expiresStr = Preferences.GetString("facebookExpires", string.Empty);
            if ((expiresStr == null) || !DateTime.TryParse(expiresStr, out expires)) {
                HandleFacebookError("Facebook Silent Login failed", callbackId);
            } else {
                // Both times are converted to UTC before subtracting, so an expiry parsed as local
                // time compares correctly with the current time.
                expires = expires.ToUniversalTime();
                DateTime now = SVDateTime.Now.ToUniversalTime();
                TimeSpan diff = expires.Subtract(now);
                if (diff.TotalDays < (double) 0.001f) {
                    HandleFacebookError("Facebook Silent Login failed", callbackId);
                } else {
                    string token = Preferences.GetString("facebookToken", string.Empty);
                    Dictionary<string, object> authResponse = new Dictionary<string, object> { 
                        { 
                            "authTokenExpiry",
                            expiresStr
                        },
                        { 
                            "authToken",
                            token
                        }
                    };
                    Dictionary<string, object> responseObj = new Dictionary<string, object> { 
                        { 
                            "response",
                            authResponse
                        },
                        { 
                            "callbackKey",
                            callbackId
                        }
                    };
                    string responseJson = MarshalUtils.EncodeToJson(responseObj);
                    WellezoCallbackHelper.HandleCallbacks(responseJson);
                }
            }
        }

        /// <summary>
        /// After SDK initialization, logs app activation and then opens the read-permission login
        /// for public_profile, email and user_friends. A result with an access token saves the
        /// token and expiry to Preferences; every result, with or without a token, is then reported
        /// through _CreateAuthResponse. An exception from either SDK call is logged, and the second
        /// call is still attempted after a failure of the first.
        /// </summary>
        private static void _ConnectToFacebook(bool allowLoginUI, bool allowFbEmailPerms, string callbackId) {
            RunAfterInit(delegate {
                try {
                    FB.ActivateApp();
                } catch (Exception exp) {
                    SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                }
                try {
                    FB.LogInWithReadPermissions(new List<string>{ "public_profile", "email", "user_friends" }, delegate (Facebook.Unity.ILoginResult result) {
                        if ((result != null) && (result.AccessToken != null)) {
                            Preferences.SetString("facebookToken", result.AccessToken.TokenString);
                            // The expiry is saved with DateTime.ToString() in the current culture,
                            // the same culture _SilentConnect uses when it parses it back with
                            // DateTime.TryParse.
                            Preferences.SetString("facebookExpires", result.AccessToken.ExpirationTime.ToString());
                            Preferences.Save();
                        } else {
                            SVDebugLog.SplunkLogDynamicSampled("WellezoMiSocialFacebook._Connect to facebook got null response or access token", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.WellezoMiSocialFacebook_HasPermission);
                        }
                        _CreateAuthResponse(callbackId, result);
                    });
                } catch (Exception exp) {
                    SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                }
            });
        }

        /// <summary>
        /// Success needs FB.IsLoggedIn and an access token in the result, from which the token and
        /// expiry are read; a result without one (a cancelled dialog) fails.
        /// </summary>
        private static void _CreateAuthResponse(string callbackId, Facebook.Unity.ILoginResult result) {
            if (FB.IsLoggedIn && (result != null) && (result.AccessToken != null)) {
                Dictionary<string, object> authResponse = new Dictionary<string, object>();
                authResponse.Add("authToken", result.AccessToken.TokenString);
                // Unlike _SilentConnect, which passes the saved expiry string, the expiry goes in
                // as a DateTime object, so its text is whatever MarshalUtils.EncodeToJson produces
                // for a DateTime.
                authResponse.Add("authTokenExpiry", result.AccessToken.ExpirationTime);
                Dictionary<string, object> responseObj = new Dictionary<string, object> { 
                    { 
                        "response",
                        authResponse
                    },
                    { 
                        "callbackKey",
                        callbackId
                    }
                };
                string responseJson = MarshalUtils.EncodeToJson(responseObj);
                WellezoCallbackHelper.HandleCallbacks(responseJson);
            } else {
                HandleFacebookError("Facebook Init/Login failed", callbackId);
            }
        }

        /// <summary>
        /// Reads me/permissions for the current session and sends a DELETE to the same URL when
        /// user_friends is listed with any status other than granted, or is not listed at all.
        /// Example: user_friends granted sends nothing, while user_friends declined or absent sends
        /// the DELETE. Without a session holding a Zid, a token and a user id, nothing is sent.
        /// </summary>
        private static void CheckRemovePermissions() {
            WellezoUsersession session = WellezoUsersessionManager.Singleton.GetSession(ZDKSNID.Facebook, false);
            if ((((session != null) && (session.Zid != 0L)) && (!string.IsNullOrEmpty(session.SessionToken) && !string.IsNullOrEmpty(session.UserId))) ) {
                string url = "me/permissions?access_token=" + session.SessionToken;
                try {
                    FB.API(url, Facebook.Unity.HttpMethod.GET, delegate (Facebook.Unity.IGraphResult result1) {
                        Dictionary<string, object> o1 = result1.ResultDictionary as Dictionary<string, object>;
                        if (o1 != null) {
                            List<object> permissions = (List<object>) o1["data"];
                            if (permissions != null) {
                                bool needSend = false;
                                foreach (IDictionary o in permissions) {
                                    string currantPermission = (string) o[(object)"permission"];
                                    if (currantPermission == "user_friends") {
                                        needSend = true;
                                        string status = (string) o[(object)"status"];
                                        if (status != "granted") {
                                            FB.API(url, Facebook.Unity.HttpMethod.DELETE, null, null);
                                        }
                                    }
                                }
                                if (!needSend) {
                                    FB.API(url, Facebook.Unity.HttpMethod.DELETE, null, null);
                                }
                            }
                        }
                    }, null);
                } catch (Exception exp) {
                    SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                }
            }
        }

        /// <summary>
        /// After SDK initialization, starts the permission check while the session token is still
        /// available, logs out of the SDK, deletes the saved token and expiry, and reports success.
        /// The success reply is sent even if FB.LogOut throws, because that exception is only
        /// logged.
        /// </summary>
        private static void _DisconnectFromFacebook(string callbackId) {
            RunAfterInit(delegate {
                CheckRemovePermissions();
                try {
                    FB.LogOut();
                } catch (Exception exp) {
                    SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                }
                Preferences.DeleteKey("facebookToken");
                Preferences.DeleteKey("facebookExpires");
                Preferences.Save();
                Dictionary<string, object> resultObj = new Dictionary<string, object>();
                Dictionary<string, object> result = new Dictionary<string, object>();
                // Success is reported as a non-null "response" entry, which MapCallbackId's
                // callback treats as completion.
                result.Add("result", "success");
                resultObj.Add("response", result);
                resultObj.Add("callbackKey", callbackId);
                string responseJson = MarshalUtils.EncodeToJson(resultObj);
                WellezoCallbackHelper.HandleCallbacks(responseJson);
            });
        }

        /// <summary>
        /// Opens the SDK app-request dialog with body as the message, to as the recipients, data as
        /// the request payload and title as the dialog title. The result is turned into a reply one
        /// second later through WellezoTimer. An SDK error becomes responseError, a cancelled
        /// dialog becomes responseError, and otherwise the reply carries the recipient list under
        /// "fbids".
        /// </summary>
        private static void _SendRequestToFacebookFriends(List<string> to, string title, string body, string data, string callbackId) {
            RunAfterInit(delegate {
                try {
                    FB.AppRequest(body, to, null, null, null, data, title, delegate (Facebook.Unity.IAppRequestResult res) {
                        if (res == null) {
                            SVDebugLog.SplunkLogDynamicSampled("WellezoMiSocialFacebook._SendRequestToFacebookFriends got null response", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.WellezoMiSocialFacebook_SendRequestToFacebookFriends);
                        }
                        WellezoTimer.CallLater(1f, delegate {
                            Dictionary<string, object> resultObj = new Dictionary<string, object>();
                            Dictionary<string, object> hashResult = new Dictionary<string, object>();
                            if (res.Error != null) {
                                resultObj.Add("responseError", res.Error);
                                SVDebugLog.SplunkLogDynamicSampled("WellezoMiSocialFacebook._SendRequestToFacebookFriends res.Error=" + res.Error, string.Empty, string.Empty, SVDebugLog.SplunkSampleId.WellezoMiSocialFacebook_SendRequestToFacebookFriends);
                            } else {
                                Dictionary<string, object> dict = (Dictionary<string, object>) Json.Deserialize(res.RawResult);
                                if (dict != null) {
                                    bool iscompleted = true;
                                    // The dialog's raw JSON marks a dismissed dialog with
                                    // "cancelled": true; a missing flag counts as completed.
                                    if (dict.ContainsKey("cancelled") && ((bool) dict["cancelled"])) {
                                        iscompleted = false;
                                    }
                                    if (iscompleted) {
                                        hashResult.Add("data", "Facebook invite request sent");
                                        // The recipient list passed in is echoed as fbids, and it
                                        // is what Request hands to reqCb.
                                        hashResult.Add("fbids", to);
                                        resultObj.Add("response", hashResult);
                                    } else {
                                        resultObj.Add("responseError", "transaction was cancelled or incomplete");
                                    }
                                }
                            }
                            resultObj.Add("callbackKey", callbackId);
                            string json = MarshalUtils.EncodeToJson(resultObj);
                            WellezoCallbackHelper.HandleCallbacks(json);
                        });
                    });
                } catch (Exception exp) {
                    SVDebugLog.SplunkLog("WellezoMiSocialFacebook FB Exception " + exp, string.Empty, string.Empty);
                }
            });
        }

        /// <summary>
        /// Updates the cached app id and sets FacebookSettings.SelectedAppIndex to 0. The new id
        /// itself is not written into FacebookSettings.
        /// </summary>
        private static void _SetAppId(string appId) {
            facebookAppId = appId;
            Facebook.Unity.Settings.FacebookSettings.SelectedAppIndex = 0;
        }

        /// <summary>
        /// Test logins take the same path as a silent connect: the test user index and app secret
        /// are not read, so the outcome depends only on the token saved in Preferences.
        /// </summary>
        private static void _TestConnect(string callbackId, int iTestUser, string sFBAppSecret, bool allowFbEmailPerm) {
            _SilentConnect(allowFbEmailPerm, callbackId);
        }
    }
}
