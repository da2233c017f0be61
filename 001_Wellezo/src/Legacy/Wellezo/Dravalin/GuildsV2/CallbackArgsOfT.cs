using Legacy.Wellezo.Dravalin.GuildsModelV2;

namespace Legacy.Wellezo.Dravalin.GuildsV2
{
	/// <summary>The outcome of a guilds service call that answers data of the model's type.</summary>
	public class CallbackArgs<T> : CallbackArgs where T : ILoadJson, new()
	{
		public readonly ResponseContainer<T> ResponseContainer;

		/// <summary>The outcome, with the data read from the service's JSON (none when json is null).</summary>
		public CallbackArgs(string code, object json, string message = null) : base(code, message)
		{
			ResponseContainer = new ResponseContainer<T> { Status = ResponseStatus, Code = ResponseCode, CodeAsEnum = ResponseCodeAsEnum, Message = message };
			T data;
			if (json != null && DataModelHelpers.LoadJsonOrDefault(json, out data))
			{
				ResponseContainer.Data = data;
			}
		}
	}
}
