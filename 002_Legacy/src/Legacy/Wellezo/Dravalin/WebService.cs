using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using HTTP;
using Wellezo.Dravalin;
using Wellezo.Core.Net;

namespace Legacy.Wellezo.Dravalin
{
	public class WebService 
	{
        static private Type requestFactory;

        public static void SetRequestFactory(Type factory)
        {
            requestFactory = factory;
        }

        public static IWebRequest CreateRequest(string url, Dictionary<string, string> parameters, Action<IWebRequest, IWebResponse> responseAction)
        {
            // SetRequestFactory must be called first with a type that implements IWebRequest and
            // has a public parameterless constructor. Otherwise this throws.
            IWebRequest request = (IWebRequest)Activator.CreateInstance(requestFactory);
            request.Url = url;
            request.Parameters = parameters;
            request.OnResponse = responseAction;
            return request;
        }
	}

    /// <summary>
    /// Simple wrapper for performing a ZSR request, taking care of details of ZSR client specification.
    /// 
    /// Example usage:
    /// new ZSRRequest("POST", url, requestParams, null, callback).Send();
    /// </summary>
    public class ZSRRequest : HTTP.Request
    {
        public ZSRRequest(
            string method, string uri, Dictionary<string, object> parameters, string sessionToken, IZSRCallback callback) : base(method, uri)
        {
            this.callback = callback;

            string jsonBody = Legacy.Wellezo.Dravalin.ZMiniJSON.Json.Serialize(parameters);

            // Set the request body ("data" parameter).  Note that this "bytes" member is actually an array of UT8 text bytes.
            bytes = System.Text.Encoding.UTF8.GetBytes(jsonBody);

            // An empty token still adds the header, as "token " with nothing after it.
            if (sessionToken != null)
            {
                headers.Add("Authorization", "token " + sessionToken);
            }

            headers.Add("Content-Type", "application/json");
        }

        /// <summary>
        /// Factory constructor to point to a new graph2 proxy instead of the legacy proxies.
        /// </summary>
        public static ZSRRequest CreateFromDapiV2(string pluginMethod, Dictionary<string, object> parameters, string sessionToken, IZSRCallback callback)
        {
            // pluginMethod needs exactly one dot: "a.b" maps to ".../a/b", while "ab" or "a.b.c"
            // throws. The parts are placed into the URI as they are.
            string[] ZId_splitString = pluginMethod.Split('.');
            if (ZId_splitString.Length != 2)
            {
                throw new System.ArgumentException("illegal format for pluginMethod");
            }
            string newUri = WellezoConstants.DapiV2Url + ZId_splitString[0] + "/" + ZId_splitString[1];

            return new ZSRRequest("POST", newUri, parameters, sessionToken, callback);
        }

        public void Send()
        {
            // The argument is ignored. This request and its callback field are always passed on.
            Action<HTTP.Request> responseDispatcher = (responseHandler) =>
            {
                RequestFinished(this, callback);
                return;
            };
    
            this.Send(responseDispatcher);
        }

        /// <summary>
        /// Do the actual work of handling response vs. timeout vs. error.
        /// </summary>
        private void RequestFinished(HTTP.Request request, IZSRCallback callback)
        {
            if (callback == null)
            {
                return; // No action necessary.
            }

            // No response, as with a timeout or a failed connection, is reported as status 500
            // with an empty body. Error-Message is null when there was no exception.
            if (request.response == null)
            {
                string exceptionMsg = null;
                if (request.exception != null)
                {
                    exceptionMsg = request.exception.Message;
                }
                HTTP.Headers errorInfo = new HTTP.Headers();

                errorInfo.Add("Error-Category", "500");
                errorInfo.Add("Error-Message", exceptionMsg);

                callback.Handle(500, errorInfo, string.Empty, this);
                return;
            }
            else
            {
                callback.Handle(request.response.status, request.response.headers, request.response.Text, this);
            }
        }

        /// <summary>
        /// Optional callback object to be invoked when the HTTP call is complete.
        /// </summary>
        private IZSRCallback callback;
    }
}
