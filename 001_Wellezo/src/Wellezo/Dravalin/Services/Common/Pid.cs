namespace Wellezo.Dravalin.Services.Common
{
	/// <summary>A player's id with the maker's services, as the game server gives it.</summary>
	public class Pid
	{
		public readonly string Id;

		public Pid(string id)
		{
			Id = id;
		}

		public override string ToString()
		{
			return Id;
		}
	}
}
