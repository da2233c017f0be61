using Legacy.Wellezo.Dravalin.GuildsModelV2;

namespace Legacy.Wellezo.Dravalin.GuildsV2
{
	/// <summary>The outcome of a guilds service call: its result and the service's status, code and message.</summary>
	public class CallbackArgs
	{
		public Result Result { get; protected set; }
		public string ResponseStatus { get; protected set; }
		public string ResponseCode { get; protected set; }
		public ResultCode ResponseCodeAsEnum { get; protected set; }
		public string ResponseMessage { get; protected set; }

		/// <summary>
		/// The outcome of the service's answer; a null code is no answer (offline). SUCCESS and the
		/// REQUEST_JOIN_* codes are successes.
		/// </summary>
		public CallbackArgs(string code, string message = null)
		{
			ResponseCode = code ?? "OFFLINE";
			ResultCode parsed;
			ResponseCodeAsEnum = System.Enum.TryParse(ResponseCode, out parsed) ? parsed : ResultCode.UNKNOWN;
			ResponseStatus = code == "SUCCESS" || code != null && code.StartsWith("REQUEST_JOIN_") ? "success" : "fail";
			Result = code == null ? Result.NetworkFail : ResponseStatus == "success" ? Result.Success : Result.MethodFail;
			ResponseMessage = message;
		}
	}
}
