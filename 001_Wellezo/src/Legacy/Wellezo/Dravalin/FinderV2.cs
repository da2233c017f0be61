/*
 * Sends HTTP requests to a search and indexing service under the app's URL path and turns the JSON
 * replies into guild and player models. Public request methods build a path and an optional body
 * and pass them through ServiceCallJson to ServiceCall. ServiceCall checks a runtime maintenance
 * flag, chooses user or app authentication headers and starts the asynchronous request. Each
 * caller's lambda parses the raw reply text itself, looking under a top-level "data" object, and
 * reports a success flag plus models. Failures reach those lambdas either as null or as a result
 * with no Response, and every handler checks for both. CallbackArgs, ParseResponseContainer and
 * CommonCallback build a typed response wrapper for callers that want one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Wellezo.Core.Net;
using Wellezo.Core.Tasks;
using Wellezo.Core.Util;
using Wellezo.Dravalin.Services.Common;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using Legacy.Wellezo.Dravalin.GuildsModelV2;

namespace Legacy.Wellezo.Dravalin
{
    /// <summary>
    /// Every member is static, so toggles such as UseAppAuthentication are shared by all calls in
    /// the process.
    /// </summary>
    public class FinderV2
    {
        /// <summary>
        /// NetworkFail means there was no HTTP response or no parsed container. MethodFail means a
        /// container arrived but its Status was not "success".
        /// </summary>
        public enum Result
        {
            Success,
            MethodFail,
            NetworkFail,
        }

        /// <summary>
        /// The base class holds HTTP-level data taken from the raw result and accepts a null
        /// result. The generic subclass sets Result and the parsed response fields.
        /// </summary>
        public abstract class CallbackArgs
        {
		    public Result Result                { get; protected set; }
		    public IWebResponse HttpResponse    { get; protected set; }
		    public int HttpStatus               { get; protected set; }

		    public string ResponseStatus        { get; protected set; }
		    public string ResponseCode          { get; protected set; }
		    public ResultCode ResponseCodeAsEnum { get; protected set; }
		    public string ResponseMessage       { get; protected set; }
	    
		    protected CallbackArgs(ServiceClientResult<string> result)
		    {
			    HttpResponse     = result != null ? result.Response : null;
			    // The status stays 0 unless both the request and the response exist. The derived
			    // constructor sets it again without the Request check.
			    HttpStatus       = result != null && result.Request != null && HttpResponse != null ? HttpResponse.Status : 0;
		    }
	    }

	    public class CallbackArgs<T> : CallbackArgs where T : ILoadJson, new()
	    {
		    public readonly ResponseContainer<T> ResponseContainer;
		
		    public CallbackArgs(ServiceClientResult<string> result, ResponseContainer<T> rc) : base(result)
		    {
			    ResponseContainer = rc;

			    // For example, a response with rc.Status "fail" gives MethodFail, while a null
			    // Response gives NetworkFail whatever rc holds.
			    Result              = (result.Response == null || rc == null) ? Result.NetworkFail : (rc.Status != "success") ? Result.MethodFail : Result.Success;
			    HttpStatus          = HttpResponse != null ? HttpResponse.Status : 0;
			    ResponseStatus      = ResponseContainer != null ? ResponseContainer.Status : null;
			    ResponseCode        = ResponseContainer != null ? ResponseContainer.Code : null;   
			    ResponseCodeAsEnum  = ResponseContainer != null ? ResponseContainer.CodeAsEnum : ResultCode.UNKNOWN;
			    ResponseMessage     = ResponseContainer != null ? ResponseContainer.Message : null;
		    }

		    /// <summary>
		    /// Returns the raw response text only when both the HTTP response and the parsed
		    /// container exist. Otherwise it returns a short placeholder, with the status code when
		    /// one is known.
		    /// </summary>
		    public override string ToString()
		    {
			    if (HttpResponse == null) return "(no response)";
			    if (ResponseContainer == null) return "(no data; HTTP status: " + HttpResponse.Status + ")";
			    return HttpResponse.Text;
		    }
	    }

        /// <summary>
        /// FormatSortCriteria turns each instance into a single-entry object that maps Key to "ASC"
        /// or "DESC".
        /// </summary>
        public class SortCriteria
        {
            public string Key;
            public bool Descending = false;

            public SortCriteria(string key, bool descending)
            {
                Key = key;
                Descending = descending;
            }
        }

        /// <summary>
        /// FormatCustomRanges serializes each range as the two-element array [LowValue, HighValue].
        /// The order of the two values is not checked.
        /// </summary>
        public class CustomRange
        {
            public int LowValue = 0;
            public int HighValue = 0;

            public CustomRange(int lowValue, int highValue)
            {
                LowValue = lowValue;
                HighValue = highValue;
            }
        }

        public delegate void Callback<T>(CallbackArgs<T> args) where T : ILoadJson, new();
        /// <summary>
        /// A false success flag comes with a null list. A true flag may come with an empty list.
        /// </summary>
        public delegate void GuildModelsCallback(bool success, List<FullGuildDataModel> fullGuildDataModelList);

        private const bool  TrackOrigination            = false;
        private const bool  DiagnoseAllCalls            = false;
        private const bool  DiagnoseFailedCalls         = false;
        private const bool  DiagnoseResponseHeaders     = false;
        public  static bool FailNextRequest             = false;
        public  static bool FailEveryRequest            = false;
        /// <summary>
        /// ServiceCall reads this on every call. When it is set, requests use the app-auth client
        /// and send only the app headers, so they can be built without a session.
        /// </summary>
        public  static bool UseAppAuthentication        = false;
        public  static int  SimulateLatencyMS           = 0;

        /// <summary>
        /// Raised with typeof(FinderV2) once a call passes the first maintenance check and a client
        /// has been picked. It fires before the session check, so calls rejected afterwards still
        /// raise it.
        /// </summary>
        public static event Action<Type> OnServiceCall;

        /// <summary>
        /// Returns an empty string when there is no client singleton, no session or no player id.
        /// </summary>
        private static string PlayerId
        {
            get
            {
                if (DapiClientV2.Singleton != null &&
                    DapiClientV2.Singleton.CurrentSessionObject != null &&
                    DapiClientV2.Singleton.CurrentSessionObject.PlayerId.IsNotNullOrEmpty())
                {
                    return DapiClientV2.Singleton.CurrentSessionObject.PlayerId;
                }
                return string.Empty; 
            }
        }

        /// <summary>
        /// The two overloads differ only in payload type, so both dictionaries and lists can be
        /// serialized as JSON. A null payload is passed on as null.
        /// </summary>
        private static void ServiceCallJson(WebMethod method, string pathAndQuery, IDictionary payload, Action<ServiceClientResult<string>> callback)
        {
            string payloadString = payload != null ? Json.Serialize(payload) : null;
            ServiceCall(method, pathAndQuery, payloadString, callback);
        }

        private static void ServiceCallJson(WebMethod method, string pathAndQuery, IList payload, Action<ServiceClientResult<string>> callback)
        {
            string payloadString = payload != null ? Json.Serialize(payload) : null;
            ServiceCall(method, pathAndQuery, payloadString, callback);
        }

        /// <summary>
        /// Reads the runtime value "maintenance_finder" and falls back to false when it is unset.
        /// ServiceCall checks it once before building the request and again just before sending.
        /// </summary>
        public static bool IsServiceOff()
        {
            return SVZRuntime.GetOrDefault("maintenance_finder", false);
        }

        /// <summary>
        /// On a maintenance flag at entry, or on a missing session without app auth, the callback
        /// gets a result carrying an error and no response. On a later maintenance flag, a missing
        /// client, a faulted or cancelled task, or an exception, it gets null. Otherwise it gets
        /// the task's result.
        /// </summary>
        private static void ServiceCall(WebMethod method, string pathAndQuery, string payload, Action<ServiceClientResult<string>> callback, bool usePathAsFull = false)
        {
            if(IsServiceOff())
            {
                callback(new ServiceClientResult<string>(TransportError.InternalError, null, null, "Finder service is forcibly off! Query=" + pathAndQuery, null));
                return;
            }
            // For example, with base F and app id A, the path "index/guilds/search" becomes
            // F/app/A/index/guilds/search.
            string url = string.Format(
        		"{0}/app/{1}/{2}",
        		WellezoConstants.FinderUrl,		
        		WellezoConstants.AppId,
        		pathAndQuery
        	);
            ServiceClientBase client = DRAVALINPackageManager.ServicesCommon.Client;

            if (UseAppAuthentication)
            {
                client = DRAVALINPackageManager.ServicesCommonAppAuth.Client;
            }

            if (OnServiceCall != null) OnServiceCall(typeof(FinderV2));

            var session = DapiClientV2.Singleton.CurrentSessionObject;

            // Without a session object only app authentication can build the request
            if (session == null && !UseAppAuthentication)
            {
                if (callback != null)
                {
                    callback(new ServiceClientResult<string>(TransportError.InternalError, null, null, "Current Session is null and not using App Auth", null));
                }
                return;
            }
            
            // User auth sends the session token plus network and player identifiers. The zid is
            // sent under two header names as the same invariant-culture string.
            Dictionary<string, string> customHeaders = new Dictionary<string, string>();
            if (UseAppAuthentication)
            {
                customHeaders.Add("auth-type", "app");
                customHeaders.Add("app-id", WellezoConstants.AppId);
            }
            else
            {
                customHeaders.Add("Authorization", "Token " + session.SessionToken);
                customHeaders.Add("auth-type", "user");
                customHeaders.Add("app-id", WellezoConstants.AppId);
                // SnId is sent as its integer value, not as its name.
                customHeaders.Add("network-id", ((int)session.SnId).ToString());
                customHeaders.Add("network-player-id", WellezoConvert.ToStringInvariant(session.Zid));
                customHeaders.Add("zid", WellezoConvert.ToStringInvariant(session.Zid));
                customHeaders.Add("player-id", session.PlayerId);
            }

            try
            {
                // Unlike the entry check, this check reports null rather than an error result, so
                // handlers must accept both forms.
                if(IsServiceOff())
                {
                    if (callback != null)
                        callback.Invoke(null);

                    return;
                }

                if (client == null)
                {
                    if (callback != null)     
                        callback.Invoke(null);

                    return;
                }

                // The request runs asynchronously and the callback fires when the task completes.
                // A faulted or cancelled task is reported as null, so its exception never reaches
                // the caller.
                client.SimpleRequestString(url, method, payload, customHeaders).Callback((Task<ServiceClientResult<string>> task) =>
                {
                    if (task.IsFaulted)
                    {
                        if (callback != null)
                            callback.Invoke(null);

                        return;
                    }
                    if (task.IsCanceled)
                    {
                        if (callback != null)
                            callback.Invoke(null);

                        return;
                    }
                    if (callback != null)
                        callback.Invoke(task.Result);
                });
            }
            catch (Exception e)
            {
                // Any exception thrown while starting the request is swallowed here and reported
                // as null.
                if (callback != null)
                    callback.Invoke(null);
            }
        }

	    /// <summary>
	    /// Joins the encoded key=value pairs with '&amp;' in the dictionary's enumeration order.
	    /// For example, {a:1, b:2} gives "a=1&amp;b=2", and an empty dictionary gives an empty
	    /// string.
	    /// </summary>
	    private static string EncodeQuery(Dictionary<string, string> query)
        {
            var builder = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in query)
            {
                if (builder.Length > 0)
                {
                    builder.Append('&');
                }
                builder.AppendFormat("{0}={1}", HTTP.URL.Encode(kv.Key), HTTP.URL.Encode(kv.Value));
            }
            return WellezoConvert.ToStringInvariant(builder);
        }
        /// <summary>
        /// The values are comma-joined first, so the commas pass through the encoder along with the
        /// values as one string.
        /// </summary>
        private static string EncodeCSV(string[] values)
        {
            return HTTP.URL.Encode(string.Join(",", values));
        }

        /// <summary>
        /// A missing response, an empty body or any ErrorInfo produces a synthetic "fail" container
        /// with code OFFLINE. So when a response exists but has ErrorInfo set, CallbackArgs reports
        /// MethodFail rather than NetworkFail.
        /// </summary>
        private static ResponseContainer<T> ParseResponseContainer<T>(ServiceClientResult<string> result) where T : ILoadJson, new()
        {
            if (result.Response == null || string.IsNullOrEmpty(result.ResponseValue) || result.ErrorInfo != null)
            {
                return new ResponseContainer<T> {Code="OFFLINE", CodeAsEnum = ResultCode.OFFLINE,Status="fail"} ;
            }
            return ResponseContainer<T>.FromJson(result.ResponseValue);
        }

        /// <summary>
        /// In query mode the values are serialized untouched. Otherwise each value is escaped into
        /// a new dictionary, which leaves the caller's dictionary unchanged.
        /// </summary>
        private static string FormatCustomFields(Dictionary<string, string> customFields, bool queryMode)
        {
            if (!queryMode)
            {
                var fields = new Dictionary<string, string>();
                foreach (var customField in customFields)
                {
                    fields[customField.Key] = EscapeStringForElasticSearch(customField.Value);
                }
                customFields = fields;
            }

            return Json.Serialize(customFields);
        }

        private static string EscapeStringForElasticSearch(string value)
        {
            // The capacity is doubled because, at most, every character gains a backslash. For
            // example, a-b? becomes a\-b\?.
            var builder = new StringBuilder(value.Length * 2);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '!':
                    case '\"':
                    case '&':
                    case '(':
                    case ')':
                    case '*':
                    case '+':
                    case '-':
                    case '/':
                    case '[':
                    case ']':
                    case '\\':
                    case '^':
                    case '{':
                    case '|':
                    case '}':
                    case '~':
                    case '?':
                        builder.Append('\\');
                        break;
                }
                // Every character is appended; the listed ones just get a backslash in front.
                builder.Append(c);
            }
            return WellezoConvert.ToStringInvariant(builder);
        }

        /// <summary>
        /// For example, {level: (5,10)} serializes as {"level":[5,10]}.
        /// </summary>
        private static string FormatCustomRanges(Dictionary<string, CustomRange> customRanges)
        {
            Dictionary<string, List<int>> myRanges = new Dictionary<string,List<int>>();
            foreach (var range in customRanges)
            {
 		        var newRange = new List<int>(2);
                myRanges[range.Key] = newRange;
                newRange.Add(range.Value.LowValue);
                newRange.Add(range.Value.HighValue);
            }
            return Json.Serialize(myRanges);
        }

        /// <summary>
        /// For example, [(score, true), (name, false)] gives [{"score":"DESC"},{"name":"ASC"}],
        /// which keeps the list order.
        /// </summary>
        private static string FormatSortCriteria(List<SortCriteria> sortCriteria)
        {
            var loadList = new List<object>(0);
            foreach (var criteria in sortCriteria)
            {
                var sortCriteriaDict = new Dictionary<string, string>();
                loadList.Add(sortCriteriaDict);
                sortCriteriaDict.Add(criteria.Key, criteria.Descending ? "DESC" : "ASC");
            }
            return Json.Serialize(loadList);
        }

        /// <summary>
        /// Parses the raw result into a typed container and wraps both in CallbackArgs before
        /// invoking the callback, which may be null.
        /// </summary>
        private static void CommonCallback<T>(ServiceClientResult<string> result, Callback<T> callback, params ResultCode[] silentFailures) where T : ILoadJson, new()
	    {
            var rc = ParseResponseContainer<T>(result);

            var args = new CallbackArgs<T>(result, rc);

            if (callback != null)
			    callback(args);
        }

        public static class Guild
        {
            /// <summary>
            /// Posts the query id "guilds_suggested_query" and its parameters to the guild index
            /// search instead of a raw query. inviteStatus and languageCode must not be null
            /// because ToLower is called on them. The callback is invoked without a null check, so
            /// it is required.
            /// </summary>
            public static void RecommendedCoOps(int playerMADBucket, int playerLoginsBucket, int playerLevelBucket, float MADBucketWeight, float loginsBucketWeight, float levelBucketWeight, int playerLevel, string inviteStatus, string languageCode, int memberMinimum, int memberMaximum, int limit, string excludedGuildIds, GuildModelsCallback callback)
            {
                // Elasticsearch params
                var queryParams = new Dictionary<string, object>
                {
                    {"size", limit},

                    // Bucket keys (ints)
                    {"playerMADBucket", playerMADBucket},
                    {"playerLoginsBucket", playerLoginsBucket},
                    {"playerLevelBucket", playerLevelBucket},

                    // Weights (floats)
                    {"MADBucketWeight", MADBucketWeight},
                    {"LoginsBucketWeight", loginsBucketWeight},
                    {"LevelBucketWeight", levelBucketWeight},
                    
                    {"PlayerLevel", playerLevel},
                    {"inviteStatus", inviteStatus.ToLower()},
                  
                    {"LanguageCode", languageCode.ToLower()},
                    {"MemberMinimum", memberMinimum},
                    {"MemberMaximum", memberMaximum},

                    {"excludedGuildIds", excludedGuildIds},
                    
                };
                
                var body = new Dictionary<string, object>
                {
                    { "queryId", "guilds_suggested_query"},
                    { "params", queryParams }
                };

                ServiceCallJson(WebMethod.Post, "index/guilds/search", body, (ServiceClientResult<string> request) =>
                {
                    // A body of the literal text "null" is treated the same as an empty body.
                    if (request == null || request.Response == null || string.IsNullOrEmpty(request.Response.Text) || request.Response.Text == "null")
                    {
                        callback(false, null);
                        return;
                    }

					// The expected shape is {data:{matches:[{guild:{...}, members:{...}}, ...]}}.
					// Any other top-level shape reports failure.
					var root = Legacy.Wellezo.Dravalin.ZMiniJSON.Json.Deserialize(request.Response.Text) as Dictionary<string, object>;
					object data;
					if (root != null && root.TryGetValue("data", out data))
					{
						var dataDic = data as Dictionary<string, object>;
						if (dataDic != null && dataDic.ContainsKey("matches"))
						{
							var matches = dataDic["matches"] as List<object>;
							
							List<FullGuildDataModel> fullGuildDataList = new List<FullGuildDataModel>();

							if (matches != null)
							{
								foreach (var match in matches)
								{
									var playerDict = match as Dictionary<string, object>;
									// Entries that are not objects, or that lack either key, are
									// skipped instead of failing the whole call.
									if (playerDict != null && playerDict.ContainsKey("guild") && playerDict.ContainsKey("members"))
									{

										var guild = playerDict["guild"];
										var members = playerDict["members"];

										GuildDataModel model = new GuildDataModel();
										model.LoadJson(guild);

                                        GuildMembersDataModel members_model = new GuildMembersDataModel();
                                        members_model.LoadJson(members);

                                        FullGuildDataModel fullModel = new FullGuildDataModel();
                                        fullModel.Guild = model;
                                        fullModel.Members = members_model;
                                        fullGuildDataList.Add(fullModel);
									}
								}
							}
                            // Reports success with an empty list when "matches" is present but is
                            // not a list or has no usable entries.
                            callback(true, fullGuildDataList); 
                            return;
                        }
                    }
                    callback(false, null);
                });
            }
        }

        public static class FinderAccessor
        {
            /// <summary>
            /// Puts data as document zid in the given index, with the version in the query string.
            /// Success requires the returned data object to contain "_version", and that object is
            /// then loaded into a FinderPlayerDataModel.
            /// </summary>
            public static void CreateOrUpdateDocument(string index, string zid, int version, Dictionary<string, object> data, Action<bool, FinderPlayerDataModel> callback)
            {
                string path = string.Format("index/{0}/id/{1}?version={2}", index, zid, version);
                ServiceCallJson(WebMethod.Put, path, data, (ServiceClientResult<string> request) =>
                {
                    if (request == null || request.Response == null || string.IsNullOrEmpty(request.Response.Text) || request.Response.Text == "null")
                    {
                        if (callback != null) callback(false, null);
                        return;
                    }

					var root = Legacy.Wellezo.Dravalin.ZMiniJSON.Json.Deserialize(request.Response.Text) as Dictionary<string, object>;
					object data2;
					if (root != null && root.TryGetValue("data", out data2))
					{
						var dataDic = data2 as Dictionary<string, object>;
						if (dataDic != null && dataDic.ContainsKey("_version"))
						{
							var matches = new FinderPlayerDataModel();
							matches.LoadJson(dataDic);
                            
                            if (callback != null) callback(true, matches);
                            return;
                        }
                    }
                    if (callback != null) callback(false, null);
                });
            }

            /// <summary>
            /// Handles the reply the same way as CreateOrUpdateDocument, but sends a GET with no
            /// body.
            /// </summary>
            public static void GetDocument(string index, string zid, int version, Action<bool, FinderPlayerDataModel> callback)
            {
                string path = string.Format("index/{0}/id/{1}?version={2}", index, zid, version);
                ServiceCall(WebMethod.Get, path, null, (ServiceClientResult<string> request) =>
                {
                    if (request == null || request.Response == null || string.IsNullOrEmpty(request.Response.Text) || request.Response.Text == "null")
                    {
                        if (callback != null) callback(false, null);
                        return;
                    }

					var root = Legacy.Wellezo.Dravalin.ZMiniJSON.Json.Deserialize(request.Response.Text) as Dictionary<string, object>;
					object data;
					if (root != null && root.TryGetValue("data", out data))
					{
						var dataDic = data as Dictionary<string, object>;
						if (dataDic != null && dataDic.ContainsKey("_version"))
						{
							var matches = new FinderPlayerDataModel();
							matches.LoadJson(dataDic);
                            
                            if (callback != null) callback(true, matches);
                            return;
                        }
                    }
                    if (callback != null) callback(false, null);
                }, false);
            }

            /// <summary>
            /// Posts data as the search body and keeps only matches that have a "playerId". Unlike
            /// RecommendedCoOps, a "matches" value that is not a list falls through to failure,
            /// while an empty list still succeeds.
            /// </summary>
            public static void FindMatch(string index, string zid,  Dictionary<string, object> data, Action<bool, List<FinderPlayerDataModel>> callback)
            {
                string path = string.Format("index/{0}/search", index);
                ServiceCallJson(WebMethod.Post, path, data, (ServiceClientResult<string> request) =>
                {
                    if (request == null || request.Response == null || string.IsNullOrEmpty(request.Response.Text) || request.Response.Text == "null")
                    {
                        if (callback != null) callback(false, null);
                        return;
                    }

					var root = Legacy.Wellezo.Dravalin.ZMiniJSON.Json.Deserialize(request.Response.Text) as Dictionary<string, object>;
					object data2;
					if (root != null && root.TryGetValue("data", out data2))
					{
						var dataDic = data2 as Dictionary<string, object>;
						if (dataDic != null && dataDic.ContainsKey("matches"))
						{
							var matches = dataDic["matches"] as List<object>;
							var matchModels = new List<FinderPlayerDataModel>();
							if (matches != null)
							{
								foreach (var match in matches)
								{
									var playerDict = match as Dictionary<string, object>;
									if (playerDict != null && playerDict.ContainsKey("playerId"))
									{
										var model = new FinderPlayerDataModel();
										model.LoadJson(playerDict);
										matchModels.Add(model);
									}
								}
							
								if (callback != null) callback(true, matchModels);
								return;
							}
						}
					}
                    if (callback != null) callback(false, null);
                });
            }
            
        }
    }
}
