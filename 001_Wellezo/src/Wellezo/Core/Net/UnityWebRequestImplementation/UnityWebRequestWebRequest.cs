using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.Networking;

namespace Wellezo.Core.Net.UnityWebRequestImplementation
{
	/// <summary>
	/// The program's web request (the type WebService makes its requests of): Send posts the
	/// parameters form-encoded (or gets the address when there are none) through a
	/// UnityWebRequestProxy, and hands OnResponse the answer once it is done.
	/// </summary>
	public class UnityWebRequestWebRequest : IWebRequest
	{
		public string Url { get; set; }

		public Dictionary<string, string> Parameters { get; set; }

		public Action<IWebRequest, IWebResponse> OnResponse { get; set; }

		public void Send()
		{
			IUnityWebRequestProxy proxy = UnityWebRequestProxy.CreateProxy();
			proxy.InitializeUnityWebRequestProxy(Url, Parameters == null ? "GET" : "POST");
			if (Parameters != null)
			{
				string form = string.Join("&", Parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
				proxy.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(form)) { contentType = "application/x-www-form-urlencoded" };
			}
			proxy.downloadHandler = new DownloadHandlerBuffer();
			proxy.Send();
			SVGameManager.Instance.StartCoroutine(AwaitResponse(proxy));
		}

		private IEnumerator AwaitResponse(IUnityWebRequestProxy proxy)
		{
			while (!proxy.isDone)
			{
				yield return null;
			}
			var response = new UnityWebRequestWebResponse((int)proxy.responseCode, proxy.downloadHandler.data, proxy.GetResponseHeaders());
			proxy.Dispose();
			OnResponse?.Invoke(this, response);
		}
	}
}
