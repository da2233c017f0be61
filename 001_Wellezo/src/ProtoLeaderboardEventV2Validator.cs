/// <summary>
/// ProtoEventV2Validator subclass that explicitly calls the base parameterless constructor and adds
/// nothing else.
/// </summary>
public class ProtoLeaderboardEventV2Validator : ProtoEventV2Validator
{
    public ProtoLeaderboardEventV2Validator() : base() { }
}
