using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>
	/// The answer to a call of the maker's SDK: the response's data, or null and the error message.
	/// </summary>
	public delegate void BFCallback(Dictionary<string, object> data, string errorMessage);
}
