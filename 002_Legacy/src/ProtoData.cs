/*
 * Base type for protobuf-net data records: the ProtoInclude list lets a ProtoData reference be
 * written and read as any listed subtype, each told apart on the wire by its include number.
 */
using ProtoBuf;

/// <summary>
/// Include numbers are written into the serialized stream, so each must stay unique and unchanged,
/// or data written earlier will no longer read back as the right subtype.
/// </summary>
[ProtoContract]
[ProtoInclude(105, typeof(ProtoSound))]
[ProtoInclude(110, typeof(ProtoInventoryItem))]
[ProtoInclude(111, typeof(ProtoLevel))]
[ProtoInclude(113, typeof(ProtoSetting))]
[ProtoInclude(114, typeof(ProtoMarketingPopup))]
[ProtoInclude(115, typeof(ProtoQuest))]
[ProtoInclude(119, typeof(ProtoMapZone))]
[ProtoInclude(120, typeof(ProtoUIManagerData))]
[ProtoInclude(122, typeof(ProtoMapObstruction))]
[ProtoInclude(123, typeof(ProtoLanguage))]
[ProtoInclude(125, typeof(ProtoAchievement))]
[ProtoInclude(126, typeof(ProtoMapDebris))]
[ProtoInclude(127, typeof(ProtoInventoryBundle))]
[ProtoInclude(128, typeof(ProtoEvent))]
[ProtoInclude(130, typeof(ProtoArtSchedule))]
[ProtoInclude(132, typeof(ProtoExperiment))]
public class ProtoData
{
	public string id;
}
