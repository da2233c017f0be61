namespace Legacy.Wellezo.Dravalin
{
	/// <summary>
	/// What a ZSRRequest calls when it is done: the answer's status, headers and body, or status 500
	/// with Error-Category and Error-Message headers and an empty body when no answer came.
	/// </summary>
	public interface IZSRCallback
	{
		void Handle(int status, HTTP.Headers headers, string body, ZSRRequest request);
	}
}
