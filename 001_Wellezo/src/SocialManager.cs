using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using Legacy.Wellezo.Dravalin;
using UnityEngine;

/// <summary>
/// The player's social networks and friends. It connects to and logs out of each network, keeps
/// the game data of the friends and other players the views ask for, by player id, and gives the
/// player as a Friend for the profile views. Which networks the player has connected is kept in the
/// save, so a connection lasts until the player logs out.
/// </summary>
public class SocialManager : MonoBehaviour, IUserBlobCallbacks2
{
	/// <summary>The crowns a first Facebook connect earns, from the game data's settings.</summary>
	public const string FBIncentiveSettingId = "FBConnectIncentiveAmount";

	private readonly HashSet<ZDKSNID> _connected = new HashSet<ZDKSNID>();
	private readonly Dictionary<string, Friend> _players = new Dictionary<string, Friend>();
	private bool _fbIncentiveClaimed;

	public static SocialManager Instance { get; private set; }

	/// <summary>Raised with the network and the new state when a network connects or logs out.</summary>
	public static event Action<ZDKSNID, bool> ConnectionChanged;

	public static bool IsFacebookAuthenticated
	{
		get { return IsConnected(ZDKSNID.Facebook); }
	}

	public static bool IsGooglePlayAuthenticated
	{
		get { return IsConnected(ZDKSNID.GooglePlus); }
	}

	public static bool IsGoogleGamesAuthenticated
	{
		get { return IsConnected(ZDKSNID.GoogleGames); }
	}

	public static bool IsConnected(ZDKSNID snid)
	{
		return Instance != null && Instance._connected.Contains(snid);
	}

	/// <summary>Whether the social features can reach the server now.</summary>
	public static bool FastConnectivityCheck()
	{
		return NetStatus.IsOnline();
	}

	/// <summary>A player who has never connected Facebook earns crowns for the first connect.</summary>
	public static bool IsEligibleForFBIncentive()
	{
		return Instance != null && !Instance._fbIncentiveClaimed && !IsFacebookAuthenticated && GetFBIncentiveCrownAmount() > 0;
	}

	public static int GetFBIncentiveCrownAmount()
	{
		return SVProtoDatabase.GetSettingOrDefault(FBIncentiveSettingId, 0);
	}

	/// <summary>Logs the player out of the network; the network's friends stay known as players.</summary>
	public static void Logout(ZDKSNID snid)
	{
		if (Instance == null || !Instance._connected.Remove(snid))
		{
			return;
		}
		if (snid == ZDKSNID.Facebook)
		{
			WellezoMiSocial.Logout(snid, null, null, true);
		}
		foreach (Friend friend in Instance._players.Values)
		{
			friend.isFriend = Instance.IsFriendOnAConnectedNetwork(friend.PlayerID);
		}
		SVGameManager.RequestSaveUserBlob();
		ConnectionChanged?.Invoke(snid, false);
	}

	/// <summary>The player's own picture on the networks they are connected to.</summary>
	public string PictureURL
	{
		get
		{
			PlayerProfile profile = Server != null ? Server.Social.Find(SVGameManager.PlayerIDString) : null;
			return (profile != null && _connected.Count > 0) ? (profile.Picture ?? string.Empty) : string.Empty;
		}
	}

	/// <summary>The player as the profile views show them.</summary>
	public Friend PlayerAsFriend
	{
		get
		{
			PlayerProfile profile = Server != null ? Server.Social.Find(SVGameManager.PlayerIDString) : null;
			return new Friend
			{
				PlayerID = SVGameManager.PlayerIDString,
				Level = SVLevelManager.Instance != null ? SVLevelManager.Instance.Level : 1,
				AnonymousName = profile != null ? profile.Name : null,
				FarmName = profile != null ? profile.Name : null,
				Picture = PictureURL,
				GuildId = profile != null ? profile.GuildId : null,
				AvatarId = AvatarManager.Instance != null ? AvatarManager.Instance.SelectedAvatarId : null,
			};
		}
	}

	private static GameServer Server
	{
		get { return SVGameManager.Instance != null ? SVGameManager.Instance.Server : null; }
	}

	public void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
		SVEngineNotifications.GameDidLoad += PublishPlayer;
		SVEngineNotifications.GameDidLoad += FetchRestoredFriends;
		SVLevelManager.LevelUp += OnLevelUp;
		ConnectionChanged += OnConnectionChanged;
	}

	private void OnDestroy()
	{
		SVEngineNotifications.GameDidLoad -= PublishPlayer;
		SVEngineNotifications.GameDidLoad -= FetchRestoredFriends;
		SVLevelManager.LevelUp -= OnLevelUp;
		ConnectionChanged -= OnConnectionChanged;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private void OnLevelUp(SVLevelManager levelManager, ProtoLevel level)
	{
		PublishPlayer();
	}

	private void OnConnectionChanged(ZDKSNID snid, bool connected)
	{
		PublishPlayer();
	}

	/// <summary>
	/// Publishes the player's own public data (name, level, avatar) to the game server, where other
	/// players read it as this player reads theirs: at start and whenever it changes. The name is
	/// the one the player's network gives, else the one published before, else the player's id.
	/// </summary>
	public void PublishPlayer()
	{
		if (Server == null)
		{
			return;
		}
		PlayerProfile profile = Server.Social.Find(SVGameManager.PlayerIDString) ?? new PlayerProfile { Id = SVGameManager.PlayerIDString };
		profile.Name = WellezoMiSocial.PlayerName ?? profile.Name ?? SVGameManager.PlayerIDString;
		profile.Level = SVLevelManager.Instance != null ? SVLevelManager.Instance.Level : 1;
		profile.AvatarId = AvatarManager.Instance != null ? AvatarManager.Instance.SelectedAvatarId : null;
		Server.Social.SetPlayer(profile);
	}

	/// <summary>
	/// Signs the player in to the network and, once signed in, fetches their friends there; the
	/// first Facebook connect of a player eligible for the incentive pays it. The callback hears
	/// whether it worked. Offline, or when the network refuses, nothing changes.
	/// </summary>
	public void Connect(ZDKSNID snid, Action<bool> callback = null)
	{
		Action<bool> done = delegate(bool success)
		{
			if (success)
			{
				bool incentivized = snid == ZDKSNID.Facebook && IsEligibleForFBIncentive();
				_connected.Add(snid);
				if (snid == ZDKSNID.Facebook)
				{
					_fbIncentiveClaimed = true;
				}
				// The incentive is the hard currency, which the game calls crowns.
				if (incentivized)
				{
					InventoryHelper.Currency.Add(GameProtoDatabase.GetHardCostCurrencyName(), GetFBIncentiveCrownAmount(), "fb_connect_incentive");
				}
				SVGameManager.RequestSaveUserBlob();
				ConnectionChanged?.Invoke(snid, true);
			}
			callback?.Invoke(success);
		};
		if (!FastConnectivityCheck())
		{
			done(false);
			return;
		}
		SignIn(snid, done);
	}

	/// <summary>
	/// Signs in through the network's own sign-in; the game server links the account. Facebook
	/// signs in through the social SDK, which finds the player's Facebook friends who play.
	/// </summary>
	private void SignIn(ZDKSNID snid, Action<bool> done)
	{
		if (snid == ZDKSNID.Facebook)
		{
			WellezoMiSocial.Connect(snid, delegate(List<string> friends)
			{
				done(true);
				GetGameDataForFriends(friends, null, null, true);
			}, delegate
			{
				done(false);
			});
			return;
		}
		string accountId = Server.Social.AccountOf(SVGameManager.PlayerIDString, (int)snid);
		if (accountId == null)
		{
			done(false);
			return;
		}
		done(true);
		GetGameDataForFriends(Server.Social.FriendsOf(SVGameManager.PlayerIDString).ToList(), null, null, true);
	}

	/// <summary>Signs in again to each network the save kept connected, which fetches its friends.</summary>
	private void FetchRestoredFriends()
	{
		foreach (ZDKSNID snid in _connected.ToList())
		{
			SignIn(snid, delegate { });
		}
	}

	/// <summary>A known player's game data, or null until GetGameDataForFriends has fetched it.</summary>
	public Friend GetFriendByPID(string pid, bool friendsOnly = true)
	{
		Friend friend;
		if (pid == null || !_players.TryGetValue(pid, out friend))
		{
			return null;
		}
		return (!friendsOnly || friend.isFriend) ? friend : null;
	}

	/// <summary>
	/// Fetches the game data of the players from the server; onSuccess runs once they are known,
	/// onFailure when the server can't be reached. Players already known are fetched again only
	/// when forced.
	/// </summary>
	public void GetGameDataForFriends(List<string> pids, Action onSuccess, Action onFailure = null, bool force = false)
	{
		if (!FastConnectivityCheck())
		{
			onFailure?.Invoke();
			return;
		}
		foreach (string pid in pids)
		{
			PlayerProfile profile = Server.Social.Find(pid);
			if (profile == null || (!force && _players.ContainsKey(pid)))
			{
				continue;
			}
			_players[pid] = new Friend
			{
				PlayerID = pid,
				Level = profile.Level,
				AnonymousName = profile.Name,
				FarmName = profile.Name,
				Picture = profile.Picture,
				GuildId = profile.GuildId,
				AvatarId = profile.AvatarId,
				isFriend = IsFriendOnAConnectedNetwork(pid),
			};
		}
		onSuccess?.Invoke();
	}

	private bool IsFriendOnAConnectedNetwork(string pid)
	{
		return _connected.Count > 0 && Server != null && Server.Social.AreFriends(SVGameManager.PlayerIDString, pid);
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("connected", string.Join(",", _connected.Select(s => ((int)s).ToString())));
		data.Add("fbIncentiveClaimed", _fbIncentiveClaimed);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> data)
	{
		_connected.Clear();
		object connected;
		if (data.TryGetValue("connected", out connected) && connected is string list)
		{
			foreach (string snid in list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				_connected.Add((ZDKSNID)int.Parse(snid));
			}
		}
		object claimed;
		_fbIncentiveClaimed = data.TryGetValue("fbIncentiveClaimed", out claimed) && Convert.ToBoolean(claimed);
	}
}
