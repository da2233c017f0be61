using Legacy.Wellezo.Dravalin.ZMiniJSON;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>Turns the SDK's messages (dictionaries, lists, strings, numbers) into JSON.</summary>
	public static class MarshalUtils
	{
		public static string EncodeToJson(object value)
		{
			return Json.Serialize(value);
		}
	}
}
