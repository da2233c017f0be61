/*
 * Base protobuf-net contract for database records; the ProtoInclude list lets a ProtoData
 * reference serialize and deserialize as its concrete subtype, and every record has a string id
 * field.
 */
using ProtoBuf;

/// <summary>
/// Each ProtoInclude number is the wire field that holds that subtype's data, so it must stay fixed
/// and distinct for existing data to load.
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
	/// <summary>
	/// Wire tags of the data subtypes whose ProtoDerivedFromData names them here; each is unique
	/// among the subtypes of its base.
	/// </summary>
	public enum Type
	{
		ProtoMarketItem = 200,
		ProtoWorkshop = 203,
		ProtoObstacles = 207,
		ProtoRuin = 208,
		ProtoBuilding = 209,
		ProtoWorkshopLevel = 210,
		InAppPurchase = 211,
		ProtoLandExpansion = 212,
		ProtoStorageLevel = 213,
		SeafaringOffer = 214,
		Motd = 215
	}

	public string id;
}
