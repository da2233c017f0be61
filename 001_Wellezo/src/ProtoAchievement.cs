using ProtoBuf;

/// <summary>
/// An achievement entry of the game data (subtype 125 of ProtoData).
/// </summary>
[ProtoContract]
public class ProtoAchievement : ProtoData
{
}
