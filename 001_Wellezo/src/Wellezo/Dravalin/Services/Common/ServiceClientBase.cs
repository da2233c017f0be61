using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Wellezo.Core.Net;

namespace Wellezo.Dravalin.Services.Common
{
	/// <summary>
	/// The client that sends the game's requests to the maker's services over HTTP: a request ends,
	/// on the frame after its answer, with the answer's text, or with an error when no answer came.
	/// </summary>
	public class ServiceClientBase
	{
		/// <summary>A request as it was sent.</summary>
		private class Request : IWebRequest
		{
			public string Url { get; set; }
			public Dictionary<string, string> Parameters { get; set; }
			public Action<IWebRequest, IWebResponse> OnResponse { get; set; }
		}

		/// <summary>An answer as it came.</summary>
		private class Response : IWebResponse
		{
			public string Text { get { return Encoding.UTF8.GetString(Bytes); } }
			public byte[] Bytes { get; set; }
			public int Status { get; set; }
			public Dictionary<string, string> Headers { get; set; }

			public string GetHeader(string headerName)
			{
				string value;
				return Headers.TryGetValue(headerName, out value) ? value : null;
			}
		}

		/// <summary>Sends the payload to the url with the headers, as they are.</summary>
		public Task<ServiceClientResult<string>> SimpleRequestString(string uri, WebMethod method, string requestParams, Dictionary<string, string> headers)
		{
			var done = new TaskCompletionSource<ServiceClientResult<string>>();
			var sent = new Request { Url = uri, Parameters = headers };
			var http = new HTTP.Request(method.ToString().ToUpperInvariant(), uri);
			if (requestParams != null)
			{
				http.bytes = Encoding.UTF8.GetBytes(requestParams);
				http.headers.Add("Content-Type", "application/json");
			}
			foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
			{
				http.headers.Add(header.Key, header.Value);
			}
			http.Send(delegate (HTTP.Request finished)
			{
				if (finished.response == null)
				{
					done.SetResult(new ServiceClientResult<string>(TransportError.Unknown, sent, null, finished.exception != null ? finished.exception.Message : null));
					return;
				}
				var response = new Response
				{
					Bytes = finished.response.Bytes,
					Status = finished.response.status,
					Headers = finished.response.headers.Keys.ToDictionary(k => k, k => finished.response.headers.Get(k))
				};
				sent.OnResponse?.Invoke(sent, response);
				done.SetResult(new ServiceClientResult<string>(response.Text, sent, response));
			});
			return done.Task;
		}
	}
}
