/// <summary>
/// Group holding arrays of co-op challenges and their themes.
/// </summary>
public interface IProtoCoopChallengeGroup
{
    ProtoCoopChallenge[] challenges { get; set; }
    ProtoCoopChallengeTheme[] themes { get; set; }
}
