/*
 * Holds one HTTP answer: its status, its body bytes, and its headers. The body can be read as
 * UTF-8 text, and headers are looked up without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Wellezo.Core.Net.UnityWebRequestImplementation
{
	/// <summary>The answer a UnityWebRequestWebRequest got: status 0 and no body when none came.</summary>
	public class UnityWebRequestWebResponse : IWebResponse
	{
		public UnityWebRequestWebResponse(int status, byte[] bytes, Dictionary<string, string> headers)
		{
			Status = status;
			Bytes = bytes ?? new byte[0];
			// The headers are copied into a case-insensitive dictionary, so
			// GetHeader("content-type") finds "Content-Type". A null map gives an empty one, and
			// keys that differ only in case make the copy throw.
			Headers = new Dictionary<string, string>(headers ?? new Dictionary<string, string>(), StringComparer.OrdinalIgnoreCase);
		}

		public string Text { get { return Encoding.UTF8.GetString(Bytes); } }

		public byte[] Bytes { get; private set; }

		public int Status { get; private set; }

		public Dictionary<string, string> Headers { get; private set; }

		public string GetHeader(string headerName)
		{
			string value;
			return Headers.TryGetValue(headerName, out value) ? value : null;
		}
	}
}
