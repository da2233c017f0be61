/*
 * Protobuf-net ProtoData record for a Connect4 offer set: level bounds, a requirements expression,
 * fast-finish and buy-through numbers, priority and phase, plus arrays of offers and level
 * segments. The class-level ProtoConnect4OfferSetValidator and the reference validator on each
 * offer's id tie the record into data validation.
 */
using ProtoBuf;

[ProtoContract()]
[ProtoDerivedFromData(247, typeof(ProtoData))]
[ProtoConnect4OfferSetValidator]
public class ProtoConnect4OfferSet : ProtoData
{
    [ProtoMember(2, IsRequired = false)] public int minLevel;
    [ProtoMember(3, IsRequired = false)] public int maxLevel;
    [ProtoMember(4, IsRequired = false)] public ProtoExpression requirements;
    [ProtoMember(5, IsRequired = false)] public int fastFinishTimeSeconds;
    [ProtoMember(6, IsRequired = false)] public int fastFinishBonus;
    [ProtoMember(7, IsRequired = false)] public int buyThroughPrice;
    [ProtoMember(10, IsRequired = false)] public ProtoConnect4Offer[] offers;
    [ProtoMember(11, IsRequired = false)] public ProtoConnect4Segments[] segments;
    [ProtoMember(12, IsRequired = false)] public int priority;
    [ProtoMember(13, IsRequired = false)] public int phase;
    
}

[ProtoContract()]
public class ProtoConnect4Offer
{
    /// <summary>
    /// Each offer id is validated as a reference to a ProtoConnect4OfferSet record.
    /// </summary>
    [ProtoMember(1, IsRequired=false)]
    [ProtoIdReferenceValidator(typeof(ProtoConnect4OfferSet), isListOnly: true)]
    public string id;
    [ProtoMember(2, IsRequired = false)] public string category;
    [ProtoMember(3, IsRequired = false)] public bool isJackpot;
    [ProtoMember(4, IsRequired = false)] public bool completed;
    [ProtoMember(5, IsRequired = false)] public bool disabled;
    [ProtoMember(6, IsRequired = false)] public Connect4OfferState initialState;
}
