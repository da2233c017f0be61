/*
 * Protobuf data for a periodic leaderboard subtype. It adds a server key, the league ids it uses,
 * a matchmaking score expression and an optional fallback league id.
 */
using ProtoBuf;

[ProtoContract()]
[ProtoDerivedFromData(270, typeof(ProtoPeriodicLeaderboard))]
public class ProtoRealLeaderboard : ProtoPeriodicLeaderboard
{
	[ProtoMember(200, IsRequired = false)] public string leaderboardServerKey;
	[ProtoMember(201, IsRequired = false), ProtoIdArrayReferenceValidator(typeof(ProtoRealLeague))] public string[] leagueProtoIds;
	[ProtoMember(202, IsRequired = false)] public ProtoExpression matchmakingScore;
	[ProtoMember(203, IsRequired = false), ProtoIdReferenceValidator(typeof(ProtoRealLeague), true)] public string noLeaguesId;
}
