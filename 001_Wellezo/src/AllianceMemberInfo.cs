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

	public AllianceMemberInfo(string guildId, GuildMembersDataModel.Member member)
	{
		GuildId = guildId;
		Id = member.PlayerId;
		Role = member.Role;
		JoinDate = member.JoinDate;
	}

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
