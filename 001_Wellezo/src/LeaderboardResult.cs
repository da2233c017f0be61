/// <summary>
/// Holds one leaderboard result's rank, score, bucket size and time fields, where -1 marks rank and
/// score as unset.
/// </summary>
public class LeaderboardResult
	{	
		public int Rank = -1;
		public int Score = -1;
		public int BucketUserCount;
		public long RolloverTime;
		public long StartTime;
		public long ClaimTime;
		public int Period;

		public override string ToString()
		{
			return "Rank: "+Rank+
				" Score: "+Score+
				" BucketUserCount: "+BucketUserCount+
				" RolloverTime: "+RolloverTime+
				" ClaimTime: "+ClaimTime+
				" StartTime: "+StartTime+
				" Period: "+Period;
		}


		/// <summary>
		/// Only Score is checked, so a result with Rank still -1 counts as valid.
		/// </summary>
		public bool IsValid()
		{
			return Score != -1;
		}
	}
