using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.GuildsModelV2
{
	/// <summary>A service's answer: status ("success" or "fail"), code, message and the data read from it.</summary>
	public class ResponseContainer<T> where T : ILoadJson, new()
	{
		public string Status;
		public string Code;
		public ResultCode CodeAsEnum;
		public string Message;
		public T Data;

		/// <summary>Reads a service's answer: {"status", "code", "message", "data"}.</summary>
		public static ResponseContainer<T> FromJson(string json)
		{
			var dict = ZMiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
			if (dict == null)
			{
				return null;
			}
			var container = new ResponseContainer<T>
			{
				Status = dict.GetOrDefault<string>("status", null),
				Code = dict.GetOrDefault<string>("code", null),
				Message = dict.GetOrDefault<string>("message", null)
			};
			ResultCode code;
			container.CodeAsEnum = System.Enum.TryParse(container.Code, out code) ? code : ResultCode.UNKNOWN;
			DataModelHelpers.LoadJsonOrDefault(dict.GetOrDefault<object>("data", null), out container.Data);
			return container;
		}
	}
}
