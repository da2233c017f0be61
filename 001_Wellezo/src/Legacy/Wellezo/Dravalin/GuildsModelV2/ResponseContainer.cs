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
	}
}
