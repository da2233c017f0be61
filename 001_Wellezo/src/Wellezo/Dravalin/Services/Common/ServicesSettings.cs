namespace Wellezo.Dravalin.Services.Common
{
	/// <summary>The settings a services package runs with: the game's id at the services.</summary>
	public class ServicesSettings
	{
		public ServicesSettings(string appId)
		{
			AppId = appId;
		}

		public string AppId { get; private set; }
	}
}
