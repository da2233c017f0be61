using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>
	/// The maker's social SDK: it connects the player to a social network through the network's
	/// channel (Facebook's is WellezoMiSocialFacebook), keeps the player's profile there, fetches
	/// their friends, and maps network accounts to the game's players through the accounts linked
	/// at the game server.
	/// </summary>
	public static class WellezoMiSocial
	{
		/// <summary>How many friends a channel is asked for at a time.</summary>
		public const int FriendsPageSize = 50;

		/// <summary>A channel's friends by network id, each with its fields ("snUid", "name", "pic", …).</summary>
		public delegate void CacheFriendsCallback(ZDKSNID snid, Dictionary<string, Dictionary<string, string>> friends, string error);

		public delegate void CacheInvitableFriendsCallback(ZDKSNID snid, Dictionary<string, Dictionary<string, string>> friends);

		/// <summary>A network the player signs in to: the sign-in dialog, then the session.</summary>
		public interface IConnectChannel
		{
			void EnsureRead(string callbackId);

			void Login(string callbackId);

			void Logout(string callbackId);
		}

		/// <summary>A network that lists the player's friends.</summary>
		public interface IFriendChannel
		{
			void Friends(int offset, int limit, CacheFriendsCallback cacheFriends);
		}

		/// <summary>A network that lists friends who could be invited; nothing here asks it yet.</summary>
		public interface IInvitableFriendChannel
		{
		}

		/// <summary>A network that sends requests to friends; nothing here asks it yet.</summary>
		public interface IRequestChannel
		{
		}

		/// <summary>A network the game can post to; nothing here asks it yet.</summary>
		public interface IPostChannel
		{
		}

		/// <summary>A network the game can post stories to; nothing here asks it yet.</summary>
		public interface IStoryChannel
		{
		}

		private static readonly Dictionary<ZDKSNID, IConnectChannel> s_channels = new Dictionary<ZDKSNID, IConnectChannel>
		{
			{ ZDKSNID.Facebook, new WellezoMiSocialFacebook() },
		};

		/// <summary>Whether any network channel set up lists the player's friends.</summary>
		public static bool AnyFriendChannels()
		{
			return s_channels.Values.Any(c => c is IFriendChannel);
		}

		/// <summary>Whether the SDK has any network channel set up.</summary>
		public static bool AnyChannels()
		{
			return s_channels.Count > 0;
		}

		/// <summary>The player's profile on the network they signed in to last.</summary>
		public static string PlayerName;
		public static string PictureURL;
		public static string Gender;
		public static string City;
		public static string Email;
		public static int MinAge;
		public static int MaxAge;

		/// <summary>Raised when a network's dialog hides the game (true) and when it shows it again.</summary>
		public static event Action<bool> UnityHidden;

		public static void RaiseUnityHidden(bool hidden)
		{
			if (UnityHidden != null)
			{
				UnityHidden(hidden);
			}
		}

		public static string DecodeHtmlChars(string text)
		{
			return WebUtility.HtmlDecode(text);
		}

		/// <summary>
		/// Signs the player in with the network's dialog, opens the session (which needs the network
		/// account linked to a player), then fetches the player's friends there: onConnected gets
		/// the player ids of those who play. onError runs when a step fails.
		/// </summary>
		public static void Connect(ZDKSNID snid, Action<List<string>> onConnected, Action onError)
		{
			IConnectChannel channel;
			if (!s_channels.TryGetValue(snid, out channel))
			{
				onError();
				return;
			}
			channel.EnsureRead(Callback(delegate
			{
				channel.Login(Callback(delegate
				{
					((IFriendChannel)channel).Friends(0, FriendsPageSize, delegate(ZDKSNID network, Dictionary<string, Dictionary<string, string>> friends, string error)
					{
						GetZids(network, friends, delegate
						{
							onConnected(friends.Values.Select(friend => friend["zid"]).Where(zid => zid.Length > 0).ToList());
						}, onError);
					});
				}, onError));
			}, onError));
		}

		/// <summary>
		/// Logs the player out of the network and drops its session. Without a session there is
		/// nothing to do unless force asks the channel to log out all the same (a sign-in kept on
		/// the device from an earlier run).
		/// </summary>
		public static void Logout(ZDKSNID snid, Action onSuccess, Action onError, bool force)
		{
			IConnectChannel channel;
			bool hasSession = WellezoUsersessionManager.Singleton.GetSession(snid, true) != null;
			if (!s_channels.TryGetValue(snid, out channel) || (!hasSession && !force))
			{
				if (onSuccess != null)
				{
					onSuccess();
				}
				return;
			}
			WellezoUsersessionManager.Singleton.RemoveSession(snid);
			channel.Logout(Callback(onSuccess, onError));
		}

		/// <summary>
		/// Sets each user's "zid" to the id of the player who linked that network account at the game
		/// server, or to an empty string when nobody has; onError runs when the server can't be
		/// reached.
		/// </summary>
		public static void GetZids(ZDKSNID snid, Dictionary<string, Dictionary<string, string>> users, Action onSuccess, Action onError)
		{
			if (!NetStatus.IsOnline())
			{
				onError();
				return;
			}
			foreach (KeyValuePair<string, Dictionary<string, string>> user in users)
			{
				user.Value["zid"] = SVGameManager.Instance.Server.Social.PlayerOfAccount((int)snid, user.Key) ?? string.Empty;
			}
			onSuccess();
		}

		/// <summary>A callback id whose answer runs onComplete, or onError when it failed.</summary>
		private static string Callback(Action onComplete, Action onError)
		{
			return WellezoCallbackHelper.AddCallbackObjectToCallbackDictionary(delegate(Dictionary<string, object> data, string errorMessage)
			{
				Action next = data != null ? onComplete : onError;
				if (next != null)
				{
					next();
				}
			});
		}
	}
}
