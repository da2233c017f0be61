namespace Wellezo.Core.Net
{
	/// <summary>A failed web call: its error value, and the request and response (if any) it failed on.</summary>
	public class WebErrorInfo<T>
	{
		public WebErrorInfo(T error, IWebRequest request, IWebResponse response)
		{
			Error = error;
			Request = request;
			Response = response;
		}

		public T Error { get; private set; }

		public IWebRequest Request { get; private set; }

		public IWebResponse Response { get; private set; }

		public override string ToString()
		{
			return Error + (Response == null ? string.Empty : " (status " + Response.Status + ")");
		}
	}
}
