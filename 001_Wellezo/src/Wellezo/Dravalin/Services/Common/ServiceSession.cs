namespace Wellezo.Dravalin.Services.Common
{
	/// <summary>A signed-in session with the services: who the player is and the token its calls carry.</summary>
	public class ServiceSession
	{
		public ServiceSession(string userId, string token, long expiresAt)
		{
			UserId = userId;
			Token = token;
			ExpiresAt = expiresAt;
		}

		public string UserId { get; private set; }

		public string Token { get; private set; }

		/// <summary>Unix seconds after which the token is no longer accepted.</summary>
		public long ExpiresAt { get; private set; }

		public bool IsExpired(long now)
		{
			return now >= ExpiresAt;
		}
	}
}
