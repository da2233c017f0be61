/*
 * Wraps one UnityWebRequest behind IUnityWebRequestProxy so a request can be driven through an
 * interface. CreateProxy returns an empty proxy, and InitializeUnityWebRequestProxy must run
 * before anything else, since every property and method forwards straight to the wrapped request
 * without checking it. Send is virtual, so a subclass can replace how the request is sent.
 */
using System.Collections.Generic;

using UnityEngine.Networking;

namespace Wellezo.Core.Net.UnityWebRequestImplementation
{
	public class UnityWebRequestProxy : IUnityWebRequestProxy
	{
		private UnityWebRequest ueWebRequest;

		public UnityWebRequestProxy()
		{
		}

		public DownloadHandler downloadHandler
		{
			get
			{
				return ueWebRequest.downloadHandler;
			}
			set
			{
				ueWebRequest.downloadHandler = value;
			}
		}

		public UploadHandler uploadHandler
		{
			get
			{
				return ueWebRequest.uploadHandler;
			}
			set
			{
				ueWebRequest.uploadHandler = value;
			}
		}

		public float uploadProgress
		{
			get
			{
				return ueWebRequest.uploadProgress;
			}
		}

		public float downloadProgress
		{
			get
			{
				return ueWebRequest.downloadProgress;
			}
		}

		public long responseCode
		{
			get
			{
				return ueWebRequest.responseCode;
			}
		}

		public string error
		{
			get
			{
				return ueWebRequest.error;
			}
		}

		public bool isDone
		{
			get
			{
				return ueWebRequest.isDone;
			}
		}

		public void InitializeUnityWebRequestProxy(string url, string method)
		{
			// Only the url and method are set here; headers and handlers are added afterwards
			// through the other members, before Send.
			ueWebRequest = new UnityWebRequest(url, method);
		}

		public void SetRequestHeader(string name, string value)
		{
			ueWebRequest.SetRequestHeader(name, value);
		}

		public virtual void Send()
		{
			ueWebRequest.Send();
		}

		public Dictionary<string, string> GetResponseHeaders()
		{
			return ueWebRequest.GetResponseHeaders();
		}

		public void Dispose()
		{
			ueWebRequest.Dispose();
		}

		public static IUnityWebRequestProxy CreateProxy()
		{
			return new UnityWebRequestProxy();
		}
	}
}
