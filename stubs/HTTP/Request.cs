// Stand-in for UnityHTTP (namespace HTTP), a third-party Unity HTTP client that no registry serves.
// It sends the request for real through System.Net.Http on a worker thread and hands the
// finished request back on the engine stand-in's next frame, as the library does on Unity's main
// thread. This machine reaches no game servers, so such requests end with an exception.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
	public class Headers
	{
		readonly Dictionary<string, List<string>> _headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

		public ICollection<string> Keys { get { return _headers.Keys; } }

		public void Add(string name, string value)
		{
			List<string> values;
			if (!_headers.TryGetValue(name, out values)) _headers[name] = values = new List<string>();
			values.Add(value);
		}

		public List<string> GetAll(string name)
		{
			List<string> values;
			return _headers.TryGetValue(name, out values) ? values : new List<string>();
		}

		public string Get(string name) { return GetAll(name).FirstOrDefault(); }
	}

	public class Response
	{
		public int status;
		public Headers headers = new Headers();
		public byte[] Bytes = new byte[0];

		public string Text { get { return System.Text.Encoding.UTF8.GetString(Bytes); } }
	}

	public class Request
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		public string method;
		public Uri uri;
		public byte[] bytes;
		public Headers headers = new Headers();
		public Response response;
		public Exception exception;
		public bool isDone;

		public Request(string method, string uri)
		{
			this.method = method;
			this.uri = new Uri(uri);
		}

		public void Send(Action<Request> callback)
		{
			Task.Run(async () =>
			{
				try
				{
					var message = new HttpRequestMessage(new HttpMethod(method), uri);
					if (bytes != null) message.Content = new ByteArrayContent(bytes);
					foreach (string key in headers.Keys)
						foreach (string value in headers.GetAll(key))
							if (!message.Headers.TryAddWithoutValidation(key, value) && message.Content != null)
								message.Content.Headers.TryAddWithoutValidation(key, value);
					using (HttpResponseMessage reply = await s_client.SendAsync(message))
					{
						var result = new Response { status = (int)reply.StatusCode, Bytes = await reply.Content.ReadAsByteArrayAsync() };
						foreach (var header in reply.Headers.Concat(reply.Content.Headers))
							foreach (string value in header.Value) result.headers.Add(header.Key, value);
						response = result;
					}
				}
				catch (Exception e)
				{
					exception = e;
				}
				EngineLoop.Post(() =>
				{
					isDone = true;
					callback?.Invoke(this);
				});
			});
		}
	}
}
