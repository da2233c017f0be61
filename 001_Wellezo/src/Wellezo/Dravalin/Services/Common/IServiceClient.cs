/*
 * Disposable client for service calls. Each call returns a ServiceClientResult task holding either
 * a parsed JSON dictionary or a raw string. A session is set with SetSession, internal auth with
 * SetInternalAuth, and HasUserAuth and HasInternalAuth report what is set. WaitForReady and the
 * Ready event let callers wait until the client is ready.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Wellezo.Core.Net;
using Wellezo.Core.Util;

namespace Wellezo.Dravalin.Services.Common
{
    public interface IServiceClient : IDisposable
    {
        bool HasUserAuth { get; }
        bool HasInternalAuth { get; }

        ServiceSession Session { get; }

        Task<ServiceClientResult<Dictionary<string, object>>> RequestJson(
            string uri, WebMethod method);

        Task<ServiceClientResult<Dictionary<string, object>>> RequestJson(
            string uri, WebMethod method, Dictionary<string, object> requestParams);

        Task<ServiceClientResult<Dictionary<string, object>>> RequestJsonWithString(
            string uri, WebMethod method, string request);

        /// <summary>
        /// Both overrideSession overloads take a session argument alongside the request parameters,
        /// separate from the Session property.
        /// </summary>
        Task<ServiceClientResult<Dictionary<string, object>>> RequestJson(
            string uri, WebMethod method, Dictionary<string, object> requestParams, ServiceSession overrideSession);

        Task<ServiceClientResult<string>> RequestString(
            string uri, WebMethod method, Dictionary<string, object> requestParams);

        Task<ServiceClientResult<string>> RequestString(
            string uri, WebMethod method);

        Task<ServiceClientResult<string>> RequestString(
            string uri, WebMethod method, string request);

        Task<ServiceClientResult<string>> RequestString(
            string uri, WebMethod method, Dictionary<string, object> requestParams, ServiceSession overrideSession);

        /// <summary>
        /// SimpleRequestString takes headers explicitly, with the parameters given either as a
        /// dictionary or as a ready-made string.
        /// </summary>
        Task<ServiceClientResult<string>> SimpleRequestString(
            string uri, WebMethod method,
            Dictionary<string, object> requestParams,
            Dictionary<string, string> headers);

        Task<ServiceClientResult<string>> SimpleRequestString(
            string uri, WebMethod method,
            string requestParams,
            Dictionary<string, string> headers);

        Task WaitForReady();

        void SetInternalAuth();

        void SetInternalAuth(string appSecret);

        void SetSession(ServiceSession session);

        /// <summary>
        /// The member is spelled SetAdditionnalHeaders, so implementers and callers must use
        /// exactly that name.
        /// </summary>
        void SetAdditionnalHeaders(Dictionary<string, string> headers);

        /// <summary>
        /// SessionIsSet is obsolete, so subscribing to it raises a compiler warning that points to
        /// Ready.
        /// </summary>
        [Obsolete("Use Ready event instead")] // obsoleted on 8/7/2015 
        event EventHandler SessionIsSet;
        event EventHandler Ready;
    }
}
