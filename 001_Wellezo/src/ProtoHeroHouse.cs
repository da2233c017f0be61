using ProtoBuf;

/// <summary>
/// A house that a hero lives in, referred to by id from ProtoHero.
/// </summary>
[ProtoContract]
public class ProtoHeroHouse : ProtoData
{
}
