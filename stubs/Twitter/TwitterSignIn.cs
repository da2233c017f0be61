// Stand-in for the Twitter sign-in plug-in, a Unity-only SDK: Twitter is not reached. A sign-in
// succeeds only for the user a test has set as pending (once); otherwise it fails, as when the
// player cancels Twitter's sign-in page.
using System;

namespace TwitterStandIn
{
	/// <summary>A signed-in Twitter user and the access token the game may keep.</summary>
	public class TwitterSession
	{
		public string UserId;
		public string AccessToken;
	}

	public static class TwitterSignIn
	{
		/// <summary>The user the next sign-in signs in; null signs nobody in.</summary>
		public static TwitterSession PendingUser;

		public static void LogIn(Action<TwitterSession> success, Action<string> failure)
		{
			TwitterSession user = PendingUser;
			PendingUser = null;
			if (user == null)
			{
				failure("cancelled");
			}
			else
			{
				success(user);
			}
		}
	}
}
