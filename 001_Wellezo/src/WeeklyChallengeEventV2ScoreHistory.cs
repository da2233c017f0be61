/*
 * Keeps a player's weekly challenge record: highest and total score, counts of bronze, silver and
 * gold tiers, and how often they placed first to third. It also keeps the ranks and league ids of
 * up to five recent tournaments. Update methods change the fields in memory. RestoreFromBlobData
 * and GetBlobDataToSave map them to and from a dictionary under the same short keys, so the key
 * names must match in both.
 */
using System.Collections.Generic;

public class WeeklyChallengeEventV2ScoreHistory
{
	// Constants
	private const int             kMaxWeekHistory = 5;
	
	// Score History
	private int _maxScore = 0;
	private int _totalScore = 0;
	private int _averageScore = 0;
	/// <summary>
	/// Index 0 is bronze, 1 silver, 2 gold, matching the accessors and save keys.
	/// </summary>
	private int[] _tiers = new int[3];

	// Tournament History
	private List<int> _tournamentRankHistory = new List<int>();
	/// <summary>
	/// Kept in step with the rank history: both get one entry per tournament and drop their oldest
	/// past five.
	/// </summary>
	private List<string> _tournamentLeagueHistory = new List<string>();
	/// <summary>
	/// Counts of first, second and third place, indexed by zero-based rank.
	/// </summary>
	private int[] _tournamentTopRankCounts = new int[3];
	
	// Constructor
	public WeeklyChallengeEventV2ScoreHistory(Dictionary<string, object> restoreFromData)
	{
		RestoreFromBlobData(restoreFromData);
	}
	
	// Constructor
	public WeeklyChallengeEventV2ScoreHistory() {}
	
	// Accessors
	public int                  MaxScore                 { get { return _maxScore; } }
	public int                  TotalScore               { get { return _totalScore; } }
	public int                  BronzeTier               { get { return _tiers[0]; } }
	public int                  SilverTier               { get { return _tiers[1]; } }
	public int                  GoldTier                 { get { return _tiers[2]; } }
	public int                  AverageScore             { get { return _totalScore; } }
	public int                  FirstPlaceCount          { get { return _tournamentTopRankCounts[0]; } }
	public int                  SecondPlaceCount         { get { return _tournamentTopRankCounts[1]; } }
	public int                  ThirdPlaceCount          { get { return _tournamentTopRankCounts[2]; } }

	// History Update
	public void UpdateMaxScoreHistory(int score)
	{
		// Raises the maximum only, without adding to the total or tier counts.
		_maxScore = (_maxScore < score) ? score : _maxScore;
	}
	
	public void UpdateHistory(int score, int tierIdx)
	{
		// Example: total 300 and max 200, then score 250 with tier 1 gives total 550, max 250 and
		// one more silver.
		_totalScore  += score;
		_maxScore     = (_maxScore < score) ? score : _maxScore;

		// A tier index outside 0..2, such as -1, still adds the score but counts no tier.
		if (tierIdx >= 0 && tierIdx < _tiers.Length)
		{
			_tiers[tierIdx]++;
		}
	}
	
	public void AddTournamentHistory(int rank, string leagueId)
	{
		// Update the counts for the history section
		if (rank >= 0 && rank < _tournamentTopRankCounts.Length)
		{
			_tournamentTopRankCounts[rank]++;
		}
		
		// Add on rank and league id history
		_tournamentRankHistory.Add(rank);
		_tournamentLeagueHistory.Add(leagueId);

		// Adding a sixth entry drops the oldest, so at most five remain.
		if (_tournamentRankHistory.Count > kMaxWeekHistory)
		{
			_tournamentRankHistory.RemoveAt(0);
		}

		if (_tournamentLeagueHistory.Count > kMaxWeekHistory)
		{
			_tournamentLeagueHistory.RemoveAt(0);
		}
	}
	
	// Save/Load Functions
	public void RestoreFromBlobData(Dictionary<string, object> data)
	{
		// Each scalar is read with a default of 0.
		_maxScore       = WellezoUtil.GetOrDefault (data, "maxscore", 0);
		_totalScore     = WellezoUtil.GetOrDefault (data, "total", 0);
		_tiers[0]       = WellezoUtil.GetOrDefault (data, "bronzeTier", 0);
		_tiers[1]       = WellezoUtil.GetOrDefault (data, "silverTier", 0);
		_tiers[2]       = WellezoUtil.GetOrDefault (data, "goldTier", 0);
		
		List<string> leaderboardsParse = WellezoUtil.GetList<string>(data, "tlh");
		if (leaderboardsParse != null)
		{
			// Stored lists replace the current ones only when present; the rank counts array takes
			// the stored list's length.
			_tournamentLeagueHistory = leaderboardsParse;
		}
		List<int> historyParse = WellezoUtil.GetList<int>(data, "trh");
		if (historyParse != null)
		{
			_tournamentRankHistory = historyParse;
		}
		List<int> topRankHistoryParse = WellezoUtil.GetList<int>(data, "trc");
		if (topRankHistoryParse != null)
		{
			_tournamentTopRankCounts = topRankHistoryParse.ToArray();
		}
	}
	
	public BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary dict = new BlobSaveDictionary();
		dict.Add ("maxscore",         _maxScore);
		dict.Add ("total",            _totalScore);
		dict.Add ("bronzeTier",       _tiers[0]);
		dict.Add ("silverTier",       _tiers[1]);
		dict.Add ("goldTier",         _tiers[2]);
		// Lists/Arrays
		dict.Add ("trc",              new BlobSaveList (_tournamentTopRankCounts.GetEnumerator (), true /* requireImmutable */));
		dict.Add ("trh",              new BlobSaveList (_tournamentRankHistory.GetEnumerator(),true));
		dict.Add ("tlh",              new BlobSaveList (_tournamentLeagueHistory.GetEnumerator(),true));
		
		return dict;
	}
	
	/// <summary>
	/// Exposes the same rank counts as the trc entry, and the method below the tier values, as
	/// standalone save lists.
	/// </summary>
	public BlobSaveList GetRanksAsSaveList()
	{
		return new BlobSaveList (_tournamentTopRankCounts.GetEnumerator (), true /* requireImmutable */);
	}

	public BlobSaveList GetTiersAsSaveList()
	{
		return new BlobSaveList (_tiers.GetEnumerator (), true /* requireImmutable */);
	}
}
