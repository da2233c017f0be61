using Legacy.Wellezo.Dravalin.GuildsModelV2;

/// <summary>
/// One member of a club as the club views show it: the player, their role in the club and when
/// they joined.
/// </summary>
public class AllianceMemberInfo
{
	public const string RoleLeader = "LEADER";
	public const string RoleModerator = "MODERATOR";

	public string Id { get; private set; }
	public string GuildId { get; private set; }
	public string Role { get; private set; }
	public long JoinDate { get; private set; }

	/// <summary>The member's summary: their matchmaking values by key.</summary>
	public System.Collections.Generic.Dictionary<string, object> Summary { get; private set; }

	public AllianceMemberInfo(string guildId, GuildMembersDataModel.Member member)
	{
		GuildId = guildId;
		Id = member.PlayerId;
		Role = member.Role;
		JoinDate = member.JoinDate;
		Summary = member.Summary;
		object optedIn;
		CruiseOptedIn = Summary == null || !Summary.TryGetValue("cruiseOptedIn", out optedIn) || System.Convert.ToBoolean(optedIn);
	}

	public const string CruiseOrdersKey = "cruiseOrders";

	/// <summary>The cruise orders the member completed, as they last told the club.</summary>
	public int Orders
	{
		get { object orders; return Summary != null && Summary.TryGetValue(CruiseOrdersKey, out orders) ? System.Convert.ToInt32(orders) : 0; }
	}

	/// <summary>Whether the member takes part in the club's cruises; members are in until they opt out.</summary>
	public bool CruiseOptedIn { get; set; }

	/// <summary>The member's bucket of the summary key, or null when they have not stored it.</summary>
	public int? GetBucket(string key)
	{
		object value;
		return Summary != null && Summary.TryGetValue(key, out value) ? System.Convert.ToInt32(value) : (int?)null;
	}

	/// <summary>The member's public game data, fetched by the club's RefreshMemberSummaryBlobs; their id until then.</summary>
	public Friend FriendInfo
	{
		get { return SocialManager.Instance.GetFriendByPID(Id, false) ?? new Friend { PlayerID = Id, FarmName = Id }; }
	}

	/// <summary>Raised when the member's game data has been fetched again.</summary>
	public event System.Action<AllianceMemberInfo> FriendInfoChanged;

	public void NotifyFriendInfoChanged()
	{
		FriendInfoChanged?.Invoke(this);
	}

	private long SummaryValue(string key)
	{
		object value;
		return Summary != null && Summary.TryGetValue(key, out value) ? System.Convert.ToInt64(value) : 0;
	}

	/// <summary>The member's stars (their level), as the summary told the club.</summary>
	public long Stars { get { return SummaryValue("stars"); } }
	public long KnightsDonated { get { return SummaryValue("knightsDonated"); } }
	public int WcpPrevPts { get { return (int)SummaryValue("wcpPrevPts"); } }

	/// <summary>Whether the member has started the club cruises, as the summary told the club.</summary>
	public bool CruiseV3Started { get { return SummaryValue("cruiseV3Started") != 0; } }

	public bool IsLeader
	{
		get { return Role == RoleLeader; }
	}

	public bool IsModerator
	{
		get { return Role == RoleModerator; }
	}

	public bool IsMember
	{
		get { return !IsLeader && !IsModerator; }
	}
}
