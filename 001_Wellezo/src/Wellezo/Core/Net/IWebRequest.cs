using System;
using System.Collections.Generic;

namespace Wellezo.Core.Net
{
	/// <summary>An HTTP request to a service: where it goes, its parameters, and what to call with the response.</summary>
	public interface IWebRequest
	{
		string Url { get; set; }

		Dictionary<string, string> Parameters { get; set; }

		Action<IWebRequest, IWebResponse> OnResponse { get; set; }
	}
}
