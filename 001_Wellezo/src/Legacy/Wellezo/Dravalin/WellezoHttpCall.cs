using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>An HTTP call of the SDK to an outside service, held by a component while it runs.</summary>
	public class WellezoHttpCall : MonoBehaviour
	{
		/// <summary>A low-priority call waits a frame before it is sent, so the calls the player waits on go first.</summary>
		public bool lowPriority;

		/// <summary>Sends the payload as JSON (none when null) with the headers to the URL with the method; the callback gets the finished request.</summary>
		public void ZGCall(string url, Dictionary<string, object> payload, Dictionary<string, string> headers, string method, Action<HTTP.Request> callback)
		{
			var request = new HTTP.Request(method, url);
			if (payload != null)
			{
				request.bytes = Encoding.UTF8.GetBytes(ZMiniJSON.Json.Serialize(payload));
			}
			foreach (KeyValuePair<string, string> header in headers)
			{
				request.headers.Add(header.Key, header.Value);
			}
			if (lowPriority)
			{
				StartCoroutine(SendNextFrame(request, callback));
			}
			else
			{
				request.Send(callback);
			}
		}

		private System.Collections.IEnumerator SendNextFrame(HTTP.Request request, Action<HTTP.Request> callback)
		{
			yield return null;
			request.Send(callback);
		}

		/// <summary>Sends the payload (none when empty) to the URL with the method; the callback gets the finished request.</summary>
		public void ZGCallExternalEncodedPayload(string url, string payload, string method, Action<HTTP.Request> callback)
		{
			var request = new HTTP.Request(method, url);
			if (!string.IsNullOrEmpty(payload))
			{
				request.bytes = Encoding.UTF8.GetBytes(payload);
			}
			request.Send(callback);
		}
	}
}
