using ProtoBuf;

/// <summary>
/// A group of art schedule entries that respawn together, referred to by id from ProtoArtSchedule.
/// </summary>
[ProtoContract]
public class ProtoArtScheduleRespawnGroup : ProtoData
{
}
