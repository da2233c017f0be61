/*
 * Contract that mirrors the members of Unity's UnityWebRequest. InitializeUnityWebRequestProxy
 * takes the URL and HTTP method. Headers and handlers are set before Send, then isDone, progress,
 * responseCode, error and GetResponseHeaders are read, and Dispose releases the request.
 */
using Wellezo.Core.Net.WWWImplementation;
using System.Collections.Generic;
using UnityEngine.Networking;
namespace Wellezo.Core.Net.UnityWebRequestImplementation
{
	public interface IUnityWebRequestProxy
	{
		// ******************************************************
		// INTERFACE METHODS
		// ******************************************************

		void InitializeUnityWebRequestProxy(string url, string method);

		DownloadHandler downloadHandler { get; set; }

		UploadHandler uploadHandler { get; set; }

		float uploadProgress { get; }
		
		float downloadProgress { get; }

		long responseCode { get; }
			
		string error { get; }
		
		bool isDone { get; }

		void Dispose();
		
		Dictionary<string, string> GetResponseHeaders();

		void Send();

		void SetRequestHeader(string name, string value);
	}
}
