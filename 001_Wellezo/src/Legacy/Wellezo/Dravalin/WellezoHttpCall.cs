using System;
using System.Text;
using UnityEngine;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>An HTTP call of the SDK to an outside service, held by a component while it runs.</summary>
	public class WellezoHttpCall : MonoBehaviour
	{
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
