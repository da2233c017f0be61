/*
 * Declares leaderboard and league records as a ProtoData hierarchy. It covers the abstract
 * leaderboard (262), periodic (263) and faux periodic (264) leaderboards, the league (265) and
 * faux league (266), and faux leaderboard members (267). Subclass members are numbered from 100 or
 * 200, apart from the low tags of their parents.
 */
using ProtoBuf;
using UnityEngine;

[ProtoContract]
[ProtoDerivedFromData(262, typeof(ProtoData))]
public class ProtoAbstractLeaderboard : ProtoData {
    public ProtoAbstractLeaderboard() { }

    [ProtoMember(2, IsRequired = false)]
    public int durationSeconds;

    [ProtoMember(3, IsRequired = false)]
    public long startDateTimestamp;

    [ProtoMember(4, IsRequired = false)]
    public int updateFrequencySeconds;
}

[ProtoContract]
[ProtoDerivedFromData(263, typeof(ProtoAbstractLeaderboard))]
public class ProtoPeriodicLeaderboard : ProtoAbstractLeaderboard {
    public ProtoPeriodicLeaderboard() : base() { }

    [ProtoMember( 100, IsRequired = false )]
    public int periodSeconds;
}

[ProtoContract]
[ProtoDerivedFromData(264, typeof(ProtoPeriodicLeaderboard))]
public class ProtoFauxPeriodicLeaderboard : ProtoPeriodicLeaderboard {
    public ProtoFauxPeriodicLeaderboard() : base() { }

    /// <summary>
    /// These ids must name ProtoFauxLeaderboardMember records, and leagueProtoIds must name
    /// ProtoFauxLeague records, per the array reference validators.
    /// </summary>
    [ProtoMember(200, IsRequired = false)]
    [ProtoIdArrayReferenceValidator( typeof( ProtoFauxLeaderboardMember ) )]
    public string[] potentialParticipantProtoIds;

    [ProtoMember(201, IsRequired = false)]
    public string curvesPrefabName;

    [ProtoMember(202, IsRequired = false)]
    [ProtoIdArrayReferenceValidator(typeof(ProtoFauxLeague))]
    public string[] leagueProtoIds;
}

[ProtoContract]
[ProtoDerivedFromData(265, typeof(ProtoData))]
public class ProtoLeague : ProtoData {
    public ProtoLeague() : base() { }

    /// <summary>
    /// Carries an IntRangeValidator(0) and serves as the fallback value for numParticipants.
    /// </summary>
    [ProtoMember(2, IsRequired = false)]
    [IntRangeValidator(0)]
    public int numParticipantsDefault;

    [ProtoMember(4, IsRequired = false)]
    public string iconName;

    [ProtoMember(6, IsRequired = false)]
    [ProtoExpressionValidator]
    public ProtoExpression numParticipantsExp;

    /// <summary>
    /// Evaluates numParticipantsExp on each read, falling back to numParticipantsDefault. Nothing
    /// is cached, so repeated reads re-run the expression.
    /// </summary>
    public int numParticipants { get { return numParticipantsExp.EvaluateOrDefault( numParticipantsDefault ); } }
}

[ProtoContract]
[ProtoDerivedFromData(266, typeof(ProtoLeague))]
public class ProtoFauxLeague : ProtoLeague {
    public ProtoFauxLeague() : base() { }

    [ProtoMember(100, IsRequired = false)]
    public ProtoExpression entryRequirements;

    [ProtoMember(101, IsRequired = false)]
    public string[] rankRewardLootIds;

    /// <summary>
    /// Reuses the threshold type declared alongside the weekly challenge event.
    /// </summary>
    [ProtoMember( 102, IsRequired = false )]
    public ProtoWeeklyChallengeEventV2Threshold[] weeklychallengeTuningThreshholds;
}

[ProtoContract]
[ProtoDerivedFromData(267, typeof(ProtoData))]
public class ProtoFauxLeaderboardMember : ProtoData {
    public ProtoFauxLeaderboardMember() : base() { }

    [ProtoMember(2, IsRequired = false)]
    public string portraitName;

    [ProtoMember(3, IsRequired = false)]
    public string nameLocKey;

    [ProtoMember(4, IsRequired = false)]
    public int scoreUpdateIntervalSeconds;

    [ProtoMember(5, IsRequired = false)]
    public string scoreUpdateCurveId;
}
