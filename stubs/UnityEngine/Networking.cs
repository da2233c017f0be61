// Stand-in for the Unity engine's UnityEngine.Networking: UnityWebRequest sends for real through
// System.Net.Http on a worker thread. Its answer (status, headers, and the body in the download
// handler) is in place on the engine stand-in's next frame, when isDone turns true, as the engine
// finishes a request on its main thread. A request that gets no answer, or an error status, ends with an error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public abstract class DownloadHandler
	{
		public byte[] data { get; internal set; }

		public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
	}

	/// <summary>Keeps the body of the answer in memory.</summary>
	public class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public abstract class UploadHandler
	{
		public byte[] data { get; protected set; }

		public string contentType { get; set; }
	}

	/// <summary>Sends the bytes it is given as the request's body.</summary>
	public class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data)
		{
			this.data = data;
		}
	}

	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly Dictionary<string, string> _requestHeaders = new Dictionary<string, string>();
		Dictionary<string, string> _responseHeaders;

		public string url;
		public string method;

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public DownloadHandler downloadHandler { get; set; }

		public UploadHandler uploadHandler { get; set; }

		public float uploadProgress { get; private set; }

		public float downloadProgress { get; private set; }

		/// <summary>The answer's HTTP status; 0 until it comes, or when none came.</summary>
		public long responseCode { get; private set; }

		/// <summary>Why no answer came, or the error status that came ("HTTP/1.1 404 Not Found"); else null.</summary>
		public string error { get; private set; }

		public bool isDone { get; private set; }

		public void SetRequestHeader(string name, string value)
		{
			_requestHeaders[name] = value;
		}

		/// <summary>The answer's headers, or null before it came.</summary>
		public Dictionary<string, string> GetResponseHeaders()
		{
			return _responseHeaders == null ? null : new Dictionary<string, string>(_responseHeaders);
		}

		public void Send()
		{
			Task.Run(async () =>
			{
				long code = 0;
				string failure = null;
				byte[] body = null;
				Dictionary<string, string> headers = null;
				try
				{
					var message = new HttpRequestMessage(new HttpMethod(method), url);
					if (uploadHandler != null && uploadHandler.data != null)
					{
						message.Content = new ByteArrayContent(uploadHandler.data);
						if (uploadHandler.contentType != null) message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
					}
					foreach (KeyValuePair<string, string> header in _requestHeaders)
						if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
							message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					using (HttpResponseMessage reply = await s_client.SendAsync(message))
					{
						code = (long)reply.StatusCode;
						if (code >= 400) failure = "HTTP/1.1 " + code + " " + reply.ReasonPhrase;
						body = await reply.Content.ReadAsByteArrayAsync();
						headers = reply.Headers.Concat(reply.Content.Headers).ToDictionary(h => h.Key, h => string.Join(", ", h.Value), StringComparer.OrdinalIgnoreCase);
					}
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
				EngineLoop.Post(() =>
				{
					responseCode = code;
					error = failure;
					_responseHeaders = headers;
					if (downloadHandler != null) downloadHandler.data = body;
					uploadProgress = downloadProgress = 1f;
					isDone = true;
				});
			});
		}

		public void Dispose()
		{
		}
	}
}
