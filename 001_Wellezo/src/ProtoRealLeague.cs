/*
 * Protobuf data for a league and for its nested tier and reward entries, with validators that
 * check ranges and id references. Promotion and demotion settings sit on the league itself. The
 * demotion rank is not stored as a plain number; it is worked out when read, from an optional
 * expression with a fixed default.
 */
using ProtoBuf;

[ProtoContract()]
[ProtoDerivedFromData(271, typeof(ProtoLeague))]
public class ProtoRealLeague : ProtoLeague
{
	[ProtoMember(100, IsRequired = false)]                      public string tierPrefix;
	[ProtoMember(101, IsRequired = false)]                      public ProtoRealLeagueTier[] tiers { get; set; }
	[ProtoMember(102, IsRequired = false)]                      public ProtoRealLeagueReward[] rewards { get; set; }
	/// <summary>
	/// The validator requires promoteRank and demoteRankDefault to be at least 0.
	/// </summary>
	[ProtoMember(104, IsRequired = false), IntRangeValidator(0)] public int promoteRank;
	[ProtoMember(105, IsRequired = false), IntRangeValidator(0)] public int demoteRankDefault;
	[ProtoMember(107, IsRequired = false)]                      public string leagueIcon;
	[ProtoMember(108, IsRequired = false)]                      public LeagueCategory leagueCategory;
	[ProtoMember(109, IsRequired = false)]                      public int leagueLevel;
	[ProtoMember(110, IsRequired = false), ProtoIdReferenceValidator(typeof(ProtoLootTable))] public string promoteLootTableId;
	[ProtoMember(111, IsRequired = false)]                      public string promoteToLeague;
	[ProtoMember(112, IsRequired = false)]                      public string demoteToLeague;
	[ProtoMember(113, IsRequired = false), ProtoExpressionValidator] public ProtoExpression demoteRankExp;

	/// <summary>
	/// This is evaluated on every read and is not cached. It returns demoteRankExp evaluated
	/// through EvaluateOrDefault, with demoteRankDefault passed as the fallback.
	/// </summary>
	public int demoteRank { get { return demoteRankExp.EvaluateOrDefault(demoteRankDefault); } }
}

[ProtoContract()]
public class ProtoRealLeagueTier
{
	[ProtoMember(2, IsRequired = false)]    public string tierPrefix;
	[ProtoMember(3, IsRequired = false)]    public string tierId;
	[ProtoMember(4, IsRequired = false), ProtoExpressionValidator]    public ProtoExpression requirements;
}

[ProtoContract()]
public class ProtoRealLeagueReward
{
	[ProtoMember(2, IsRequired = false)]                                public string id;
	/// <summary>
	/// Here the validator requires at least 1, so reward ranks start at 1 while the league's
	/// promotion and demotion ranks may be 0.
	/// </summary>
	[ProtoMember(3, IsRequired = false), IntRangeValidator(1)]          public int rank;
	[ProtoMember(5, IsRequired = false), ProtoIdReferenceValidator(typeof(ProtoLootTable))]  public string lootTableId;
}
