using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Fetches one leaderboard on a timer and keeps two ranked lists: Scores from the general
/// leaderboard call and PlayerScores from the explicit playerIds call. Call Dispose to drop the
/// periodic subscription.
/// </summary>
public class SimpleLeaderboardAccessor : IDisposable
{
	/// <summary>
	/// Joins the template and identifier into LeaderboardName. Those parts should not contain this
	/// sequence.
	/// </summary>
	public const string DELIMITER = "---";
	
	public static event Action<string, List<LeaderboardPlayerData>> OnScoresUpdated;
	private void RaiseScoresUpdated()
	{
		if (OnScoresUpdated != null)
			OnScoresUpdated(this.LeaderboardName, this.Scores);
	}

	public string LeaderboardName { get; protected set; }
	public string TargetId { get; private set; }	//	The target of the scores we want to get for the leaderboard
	public bool HasRealPlayers { get; set; }		// If this is set to false, the scores do not belong to real players


	private int _periodSeconds = 0;
	private long _endTimestamp = 0;
	private int _cardinality = 0;
	/// <summary>
	/// When this has a value, the start index sent to the service becomes null and this value is
	/// passed as the before point.
	/// </summary>
	private int? _before = null;

	private bool _useTargetIdInServiceCall = false;
	protected bool getScoresIncludesCardinality = false;
	protected bool getScoresIncludesExtra = false;
	protected bool getScoresIncludesDetails = false;

	/// <summary>
	/// Points earned locally since the last server response. They are added onto the target's
	/// server score and reset to zero each time fresh scores arrive.
	/// </summary>
	private int _cachedAdditionalPoints = 0;

	private int _updateInterval = 0;
	private bool _getScoresBusy = false;
	private bool _getPlayerScoresBusy = false;
	protected long _nextUpdateTimestamp = 0;

	List<LeaderboardPlayerData> _scores;
	public List<LeaderboardPlayerData> Scores
	{
		get
		{
			if(_scores == null)
			{
				// Consumers need to be able to assume they will not be null.
				_scores = new List<LeaderboardPlayerData>(0);
			}
			return _scores;
		}
	}
	private HashSet<string> _expectedCompetitors = new HashSet<string>();

	public List<string> playerIds;
	List<LeaderboardPlayerData> _playerScores;
	public List<LeaderboardPlayerData> PlayerScores
	{
		get
		{
			if(_playerScores == null)
			{
				// Consumers need to be able to assume they will not be null.
				_playerScores = new List<LeaderboardPlayerData>(0);
			}
			return _playerScores;
		}
	}


	public bool IsInitialized { get; private set; }	//	true once a server response has been handled during the initialization flow
	
	public bool IsSuccessfullyInitialized { get; private set; }	//	true if IsInitialized and the initial server call had valid players
	public bool lastScoresSucceeded = false;
	public bool lastPlayerScoresSucceeded = false;
	public bool isRefreshing = false;

	public long cachedCardinality = 0;

	public bool IsValid
	{
		get { return TargetId.IsNotNullOrEmpty()  && LeaderboardName.IsNotNullOrEmpty(); }
	}

	public bool HasExpired { get; private set; }
	
	protected bool shouldSplunkWhenNoScores = false;
	LeaderboardPlayerData _cachedTargetPlayerData = null;
	LeaderboardPlayerData _cachedPlayerIdsTargetPlayerData = null;
	LeaderboardPlayerData _serverTargetPlayerData = null;

	public int PeriodOffset
	{
		get
		{
			int offset = 0;
			if ( _periodSeconds > 0 && _endTimestamp > 0 )
			{
				// Counts how many whole periods have passed since the end timestamp, rounded up
				// and clamped at 0. For example, 90 seconds past the end with 60-second periods
				// gives ceil(1.5) = 2.
				offset = Mathf.Max( Mathf.CeilToInt( (float)( NetStatus.ServerTime - _endTimestamp ) / (float)_periodSeconds ), 0 );
			}
			return offset;
		}
	}


	/// <summary>
	/// This instance is substituted into Scores for the target, so local point additions show up
	/// without a server round trip.
	/// </summary>
	public LeaderboardPlayerData TargetPlayerData
	{
		get
		{
			if(_cachedTargetPlayerData == null)
			{
				_cachedTargetPlayerData = CreateNewPlayer(TargetId);
			}
			return _cachedTargetPlayerData;
		}
	}

	/// <summary>
	/// A separate instance for PlayerScores. Its Rank is forced to -1, so it must not share an
	/// object with TargetPlayerData.
	/// </summary>
	public LeaderboardPlayerData PlayerIdsTargetPlayerData
	{
		get
		{
			if(_cachedPlayerIdsTargetPlayerData == null)
			{
				_cachedPlayerIdsTargetPlayerData = CreateNewPlayer(TargetId);
			}
			return _cachedPlayerIdsTargetPlayerData;
		}
	}

	public long TargetPlayerScore
	{
		get { return TargetPlayerData != null ? TargetPlayerData.Score : 0; }
	}

	public void Initialize(string playerId,
	                       string leaderboardTemplate,
	                       string leaderboardIdentifier,
	                       int updateInterval = 300,			//	seconds between server refreshes
	                       int periodSeconds = 0,				//	previous period length in seconds
	                       long endTimestamp = 0,				//	previous period end
	                       int cardinality = 250,				//	number of scores to get
	                       int? before = null,					//	specify a start point for the cardinality
	                       bool useTargetIdInServiceCall = false,//	use the leaderboard service that relies on the player id, this is for scores *for* a player
	                       bool hasRealPlayers = true,			//	set to false if the scores are not actual people from the player server
	                       bool extra = false)
	{
		this.IsInitialized = false;
		this.HasExpired = false;
		this.TargetId = playerId;
		// For example, "cruise" and "42" give "cruise---42".
		this.LeaderboardName = leaderboardTemplate + DELIMITER + leaderboardIdentifier;
		this._periodSeconds = periodSeconds;
		this._endTimestamp = endTimestamp;
		this._cardinality = cardinality;
		this._before = before;
		this._useTargetIdInServiceCall = useTargetIdInServiceCall;
		getScoresIncludesExtra = extra;
		this._updateInterval = updateInterval;
		this.HasRealPlayers = hasRealPlayers;

		if(_expectedCompetitors != null)
		{
			_expectedCompetitors.Clear();
		}
		AddExpectedCompetitor(playerId);
		
		// Removing before adding keeps repeated Initialize calls from stacking handlers.
		SVEngineNotifications.PeriodicUpdate3sec -= PeriodicUpdate;			//	just to ensure no duplicates subscriptions
		SVEngineNotifications.PeriodicUpdate3sec += PeriodicUpdate;
	}

	public void SetPlayerIds(List<string> inPlayerIds)
	{
		playerIds = inPlayerIds;
		ExpireCachedData();
	}
	
	public virtual void ExpireCachedData()
	{
		// A ServerTime of -1 means not connected, so local Unix time is used instead. Setting the
		// next update to now makes the next 3-second tick refresh.
		_nextUpdateTimestamp = NetStatus.ServerTime == -1 ? SVTime.CurrentUnix() : NetStatus.ServerTime; // This statement needs to be called before each usage, the client may not be connected initially
		lastScoresSucceeded = false;
		lastPlayerScoresSucceeded = false;
	}
	
	public void RemoveExpectedCompetitor(string id)
	{
		if(_expectedCompetitors == null)
		{
			return;
		}
		// Only competitors actually removed from the set are stripped from Scores. Ranks are then
		// renumbered to stay contiguous.
		if(_expectedCompetitors.Remove(id))
		{
			// The competitor was removed from our list. Remove them from the list of scores too, so they aren't shown.
			if(_scores != null)
			{
				for(int i = 0; i < _scores.Count; ++i)
				{
					if(_scores[i].PlayerId == id)
					{
						_scores.RemoveAt(i);
						break;
					}
				}
				ValidateRanks(_scores);
			}
		}
	}
	
	public void AddExpectedCompetitor(string id)
	{
		if(_expectedCompetitors == null)
		{
			_expectedCompetitors = new HashSet<string>();
		}
		// Also runs when _scores is null, even for an id already in the set, so the list gets
		// created and seeded with that id.
		if(_expectedCompetitors.Add(id) || _scores == null)
		{
			if(_scores == null)
			{
				_scores = new List<Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData>();
			}
			else
			{
				// Check for duplicate's in the leadeboard.
				for(int i = 0; i < _scores.Count; ++i)
				{
					// The id is already present from a server response, so no zero-score
					// placeholder is added.
					if(_scores[i].PlayerId == id)
					{
						// Duplicate found.
						return;
					}
				}
			}
			Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData lpd = null;
			if(id == TargetId)
			{
				lpd = TargetPlayerData;
			}
			else
			{
				lpd = new Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData();
			}
			lpd.PlayerId = id;
			lpd.Leaderboard = LeaderboardName;
			_scores.Add(lpd);
		}
	}
	
	public void AddGuildMembersToExpectedCompetitors()
	{
		if(AllianceManager.CurrentAlliance == null || AllianceManager.CurrentAlliance.Members == null)
		{
			// No alliance members, so no one to add to the leaderboard.
			return;
		}
		
		for(int i = 0; i < AllianceManager.CurrentAlliance.Members.Count; ++i)
		{
			AddExpectedCompetitor(AllianceManager.CurrentAlliance.Members[i].Id);
		}
	}
	
	public void RemoveCompetitorsUnderLevel(int level)
	{
		if(_scores == null)
		{
			return;
		}
		
		// Ids are collected first and removed after the loop, since RemoveExpectedCompetitor
		// removes from and re-sorts _scores.
		List<string> idsToRemove = new List<string>();
		for(int i = 0; i < _scores.Count; ++i)
		{
			if(_scores[i].FriendData == null)
			{
				// No friend info for the player. Remove them from the list of expected competitors if they are invalid.
				if(HasRealPlayers)
				{
					if(_scores[i].FriendHelperInstance != null && _scores[i].FriendHelperInstance.IsInvalid)
					{
						// Player is invalid
						idsToRemove.Add(_scores[i].PlayerId);
					}
				}
			}
			else if(_scores[i].FriendData.Level < level)
			{
				// The player is low level. Remove them.
				idsToRemove.Add(_scores[i].PlayerId);
			}
		}
		foreach(string id in idsToRemove)
		{
			RemoveExpectedCompetitor(id);
		}
	}

	public void Dispose()
	{
		SVEngineNotifications.PeriodicUpdate3sec -= PeriodicUpdate;
	}

	/// <summary>
	/// Refresh state machine. The first due tick only marks a refresh as starting. Later ticks
	/// retry RefreshScores until both the scores and player-scores calls succeed, then schedule the
	/// next refresh _updateInterval seconds out.
	/// </summary>
	protected void PeriodicUpdate()
	{
		long now = NetStatus.ServerTime;
		
		if(now == -1)
		{
			// Not connected to server.
			return;
		}
		
		if(now >= _nextUpdateTimestamp)
		{
			if (!isRefreshing)
			{
				MarkStartingRefresh();
			}
			else if (LastRefreshSucceeded())
			{
				isRefreshing = false;
				_nextUpdateTimestamp = ((NetStatus.ServerTime == -1) ? SVTime.CurrentUnix() : NetStatus.ServerTime) + _updateInterval;
			}
			else
			{
				RefreshScores();
			}
		}
	}

	public virtual void MarkStartingRefresh()
	{
		lastScoresSucceeded = false;
		lastPlayerScoresSucceeded = false;
		isRefreshing = true;
	}

	public virtual bool LastRefreshSucceeded()
	{
		return lastScoresSucceeded && lastPlayerScoresSucceeded;
	}

	public void ForceRefresh(bool resetInitialized = false)
	{
		if(resetInitialized)
		{
			this.IsInitialized = false;
			this.HasExpired = false;
			this.lastScoresSucceeded = false;
		}
		// Bypasses the timer and the isRefreshing state. Busy flags still prevent overlapping
		// requests.
		RefreshScores();
	}

	/// <summary>
	/// Adds locally earned points to the target and re-sorts, so the UI updates before the server
	/// reports them.
	/// </summary>
	public void AddExpectedPoints(int inc)
	{
		_cachedAdditionalPoints += inc;
		RefreshTargetPlayer();
		ValidateRanks(_scores);

		RaiseScoresUpdated();
	}

	public List<LeaderboardPlayerData> GetTop(int num)
	{
		// Returns the live list itself when it is shorter than num. Otherwise GetRange returns a
		// copy.
		if(Scores.Count < num)
		{
			return Scores; // Already in order.
		}
		else
		{
			List<LeaderboardPlayerData> scores = Scores;
			return scores.GetRange(0, num);
		}
	}
	
	public BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary saveDict = new BlobSaveDictionary();
		
		if(Scores != null && Scores.Count > 0)
		{
			BlobSaveList blobList = new BlobSaveList();
			
			for(int i = 0; i < Scores.Count; ++i)
			{
				blobList.Add(new BlobSaveDictionary(Scores[i].SaveJson().GetEnumerator()));
			}
			
			saveDict.Add("list", blobList);
		}

		return saveDict;
	}
	
	public void RestoreFromBlobData(Dictionary<string, object> json)
	{
		List<Dictionary<string, object>> entries = json.GetList("list");
		if(entries != null && entries.Count > 0)
		{
			List<LeaderboardPlayerData> scores = new List<LeaderboardPlayerData>();
			
			for(int i = 0; i < entries.Count; ++i)
			{
				string playerId = entries[i].GetOrDefault("id", string.Empty);
				// Entries that fail LoadJson are dropped. Expected competitors that are still
				// missing are then re-added with zero scores by ParseLeaderboard.
				LeaderboardPlayerData lpd = CreateNewPlayer(playerId);
				if(lpd.LoadJson(entries[i]))
				{
					scores.Add(lpd);
				}
			}

			ParseLeaderboard(scores);
		}
	}

	protected virtual void RefreshScores()
	{
		if(!IsValid)
		{
			return;
		}
		if( HasExpired )
		{
			return;
		}
		
		// A start of 0 fetches from the top. A null start lets the before value define the window.
		int? start = 0;
		if(_before.HasValue)
		{
			start = null;
		}

		if(_useTargetIdInServiceCall)
		{
			// Get the leaderboard using the player id
			if(!lastScoresSucceeded && !_getScoresBusy)
			{
				_getScoresBusy = true;
				Legacy.Wellezo.Dravalin.LeaderboardsV2.GetScoresForPlayer(TargetId, LeaderboardName, start, _before.GetValueOrDefault(), _cardinality, null,
                                                                        getScoresIncludesCardinality, getScoresIncludesExtra,
                                                                        PeriodOffset, getScoresIncludesDetails,
                                                                        GetScoreboardCallback<GetScoresForPlayerData> );
			}
		}
		else
		{
			if(!lastScoresSucceeded && !_getScoresBusy)
			{
				_getScoresBusy = true;
				Legacy.Wellezo.Dravalin.LeaderboardsV2.GetLeaderboardData(LeaderboardName, start, _before.GetValueOrDefault(), _cardinality, "all",
				                                                   getScoresIncludesCardinality, getScoresIncludesExtra,
				                                                   PeriodOffset, getScoresIncludesDetails,
				                                                   GetScoreboardCallback<LeaderboardData> );
			}
		}
		// With no playerIds list, the player-scores half counts as succeeded, so
		// LastRefreshSucceeded depends only on the leaderboard call.
		if(playerIds != null && !lastPlayerScoresSucceeded)
		{
			if(!playerIds.Contains(TargetId))
			{
				// Mutates the caller's list passed to SetPlayerIds.
				playerIds.Add(TargetId);//	Do the score check against player too
			}
			if(!_getPlayerScoresBusy)
			{
				_getPlayerScoresBusy = true;
				getScoreList();
			}
		}
		else
		{
			lastPlayerScoresSucceeded = true;
		}
	}

	protected virtual void getScoreList()
	{
		LeaderboardsV2.GetScoresFromList(playerIds.ToArray(), LeaderboardName, null, GetPlayerScoresCallback<LeaderboardData>);
	}

	void MarkExpired()
	{
		// A current period with no data never expires. Only past periods are locked.
		if( PeriodOffset == 0 )
		{
			return;
		}
		
		HasExpired = true;
		IsInitialized = true;

		SVEngineNotifications.PeriodicUpdate3sec -= PeriodicUpdate;	//	stop trying to update us
		RaiseScoresUpdated();
	}

	protected virtual int MarkErrorAndGetUpdateInterval()
	{
		return _updateInterval;
	}

	void GetScoreboardCallback<T>(LeaderboardsV2.CallbackArgs<T> cba) where T : GetPlayerDataResult, new()
	{
		_getScoresBusy = false;
		
		// Any failure leaves lastScoresSucceeded false, so PeriodicUpdate retries on the next
		// tick. Only the three "no scores" error codes count as initialization.
		if( cba.Result != LeaderboardsV2.Result.Success || cba.ResponseContainer == null || cba.ResponseContainer.Data == null || cba.ResponseContainer.Data.PlayerData == null ) 
		{
			if( cba.Result == LeaderboardsV2.Result.MethodFail && cba.ResponseContainer != null )//	ErrorData.Code
			{
				if( cba.ResponseContainer.ErrorData.Code == LeaderboardErrorCode.PeriodNotFound || 
				    cba.ResponseContainer.ErrorData.Code == LeaderboardErrorCode.ScoresNotAvailableForPeriod ||
				    cba.ResponseContainer.ErrorData.Code == LeaderboardErrorCode.ScoreNotFound )
				{
					IsInitialized = true;
					if( PeriodOffset == 0 )
					{
						int updateInterval = MarkErrorAndGetUpdateInterval();
						// The current period may simply have no scores yet, so retries continue at
						// the normal interval.
						_nextUpdateTimestamp = (( NetStatus.ServerTime == -1 ) ? SVTime.CurrentUnix() : NetStatus.ServerTime) + updateInterval;	//	keep trying, no scores is also ok for current period
						
						if(shouldSplunkWhenNoScores)
						{
							SVDebugLog.SplunkLogError("SimpleLeaderboardAccessor GetScoreboardCallback Leaderboard=" + LeaderboardName + " has no scores yet (so no data returned -- will show by themselves).  next_update=" + updateInterval);
						}
						
						RaiseScoresUpdated();
					}
					else
					{
						if(shouldSplunkWhenNoScores)
						{
							SVDebugLog.SplunkLogError("SimpleLeaderboardAccessor GetScoreboardCallback Leaderboard=" + LeaderboardName + " has no scores for end_time=" + _endTimestamp + " with offset=" + PeriodOffset + ". Leaving scores at 0 and marking expired."  );
						}
						MarkExpired();		//	old data, lock results
					}
				}
			}
			return;
		}

		_cachedAdditionalPoints = 0;		//	overwrote prior score & cardinality
		// Only the per-player service response carries Cardinality. The other response type casts
		// to null here.
		LeaderboardsV2.CallbackArgs<GetScoresForPlayerData> cbaScores = cba as LeaderboardsV2.CallbackArgs<GetScoresForPlayerData>;
		if(cbaScores != null)
		{
			cachedCardinality = cbaScores.ResponseContainer.Data.Cardinality;
		}
		
		ParseLeaderboard(cba.ResponseContainer.Data.PlayerData);
		
		IsInitialized = true;
		IsSuccessfullyInitialized = true;
		
		//	Leaderboard has expired, stop updating
		if(_endTimestamp > 0 && NetStatus.ServerTime > _endTimestamp)
		{
			SVEngineNotifications.PeriodicUpdate3sec -= PeriodicUpdate;
		}
		
		RaiseScoresUpdated();
		lastScoresSucceeded = true;
	}

	public void GetPlayerScoresCallback<T>(LeaderboardsV2.CallbackArgs<T> cba) where T : GetPlayerDataResult, new()
	{
		_getPlayerScoresBusy = false;
		
		if( cba.Result != LeaderboardsV2.Result.Success ) 
		{
			int updateInterval = MarkErrorAndGetUpdateInterval();
			_nextUpdateTimestamp = (( NetStatus.ServerTime == -1 ) ? SVTime.CurrentUnix() : NetStatus.ServerTime) + updateInterval;	//	keep trying, no scores is also ok for current period
			
			if(shouldSplunkWhenNoScores)
			{
				SVDebugLog.SplunkLogError("SimpleLeaderboardAccessor GetPlayerScoresCallback Leaderboard=" + LeaderboardName + " has no scores yet (so no data returned -- will show by themselves).  next_update=" + updateInterval);
			}
			RaiseScoresUpdated();
			return;
		}
		
		ParsePlayerIdsLeaderboard(cba.ResponseContainer.Data.PlayerData);
		RaiseScoresUpdated();
		lastPlayerScoresSucceeded = true;
	}
	
	protected virtual void ParseLeaderboard(List<LeaderboardPlayerData> data)
	{
		// Starts with every expected competitor and removes each one the server returned. Whatever
		// is left gets a zero-score placeholder.
		HashSet<string> scoresExcludingExpectedCompetitors = new HashSet<string>(_expectedCompetitors);
		for(int i = 0; i < data.Count; ++i)
		{
			scoresExcludingExpectedCompetitors.Remove(data[i].PlayerId);
			if(data[i].PlayerId == TargetId)
			{
				// Target player, we don't want to actually use the data in PlayerData for the target player, make the target player
				// synchronously calculate, so we can update during a scoring event.
				_serverTargetPlayerData = data[i];
				// Replaces the server object with the cached target instance. The server copy is
				// kept so local points can be reapplied on top of it.
				data[i] = TargetPlayerData;
				RefreshTargetPlayer();
			}
			if(HasRealPlayers == false)
			{
				data[i].MarkNotRealPlayer();
			}
		}
		foreach(string playerId in scoresExcludingExpectedCompetitors)
		{
			LeaderboardPlayerData lpd = null;
			if(playerId == TargetId)
			{
				lpd = TargetPlayerData;
			}
			else
			{
				lpd = CreateNewPlayer(playerId);
			}
			data.Add(lpd);
		}

		// The incoming list becomes the stored list, so callers must not reuse it.
		_scores = data;
		ValidateRanks(data);
	}

	protected virtual void ParsePlayerIdsLeaderboard(List<LeaderboardPlayerData> data)
	{
		HashSet<string> scoresExcludingExpectedCompetitors = new HashSet<string>(playerIds);
		for(int i = 0; i < data.Count; ++i)
		{
			scoresExcludingExpectedCompetitors.Remove(data[i].PlayerId);
			if(data[i].PlayerId == TargetId)
			{
				// Target player, we don't want to actually use the data in PlayerData for the target player, make the target player
				// synchronously calculate, so we can update during a scoring event.
				_serverTargetPlayerData = data[i];
				data[i] = PlayerIdsTargetPlayerData;
				RefreshTargetPlayer();
			}
			if(HasRealPlayers == false)
			{
				data[i].MarkNotRealPlayer();
			}
		}
		foreach(string playerId in scoresExcludingExpectedCompetitors)
		{
			LeaderboardPlayerData lpd = null;
			if(playerId == TargetId)
			{
				lpd = PlayerIdsTargetPlayerData;
			}
			else
			{
				lpd = CreateNewPlayer(playerId);
			}
			data.Add(lpd);
		}
		
		_playerScores = data;
		// Sorted for display order only. Ranks are -1 in this list by design.
		_playerScores.Sort(ComparePlayers);
		foreach(var i in _playerScores)
		{
			i.Rank = -1;
		}
	}
	
	LeaderboardPlayerData CreateNewPlayer(string id)
	{
		LeaderboardPlayerData lpd = new LeaderboardPlayerData();
		lpd.PlayerId = id;
		lpd.Leaderboard = LeaderboardName;
		if(HasRealPlayers == false)
		{
			lpd.MarkNotRealPlayer();
		}
		return lpd;
	}

	void RefreshTargetPlayer()
	{
		// Get the target player's base, and load the most recent scores
		if(_serverTargetPlayerData != null)
		{
			TargetPlayerData.Load(_serverTargetPlayerData);
			// Reloads from the server snapshot each time, then adds local points, so repeated
			// calls never double-count.
			TargetPlayerData.Score += _cachedAdditionalPoints;
			PlayerIdsTargetPlayerData.Load(_serverTargetPlayerData);
			PlayerIdsTargetPlayerData.Score += _cachedAdditionalPoints;
			PlayerIdsTargetPlayerData.Rank = -1;
		}
		else
		{
			// The player isn't on the list, the most up-to-date data
			// is the cached additional points
			TargetPlayerData.Score = _cachedAdditionalPoints;
		}
	}

	void ValidateRanks(List<LeaderboardPlayerData> data)
	{
		// Ranks are zero-based positions after sorting, highest score first.
		data.Sort(ComparePlayers);
		for(int i = 0; i < data.Count; ++i)
		{
			data[i].Rank = i;
		}
	}

	int ComparePlayers(LeaderboardPlayerData a, LeaderboardPlayerData b)
	{
		if(a == null && b == null)
		{
			return 0;
		}
		else if(a == null)
		{
			return 1;
		}
		else if(b == null)
		{
			return -1;
		}
		
		long score_a = a.Score;
		long score_b = b.Score;

		// Descending by score. The long difference is truncated to int, so gaps beyond the int
		// range can flip the sign.
		long c = score_b - score_a;
		if(c == 0)
		{
			// Tie, return player first
			if(a.PlayerId == TargetId)
			{
				return -1;
			}
			else if(b.PlayerId == TargetId)
			{
				return 1;
			}
			else
			{
				return b.PlayerId.CompareTo(a.PlayerId);
			}
		}
		return (int)c;
	}
}
