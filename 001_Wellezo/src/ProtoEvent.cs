using ProtoBuf;

/// <summary>
/// A first-generation event entry of the game data (subtype 128 of ProtoData).
/// </summary>
[ProtoContract]
public class ProtoEvent : ProtoData
{
}
