/*
 * Describes a seafaring offer: a visibility expression, rentable and for-sale flags, and an unlock
 * price. expiration is not a protobuf member and is set to zero on construction.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.SeafaringOffer, typeof(ProtoData))]
public class ProtoSeafaringOffer : ProtoData
{
    [ProtoMember(2, IsRequired = false)]
    public ProtoExpression visibleExpression { get; set; }

    [ProtoMember(3, IsRequired = false)]
    public bool rentable { get; set; }

    [ProtoMember(4, IsRequired = false)]
    public bool forSale { get; set; }

    [ProtoMember(5, IsRequired = false)]
    public int unlockPrice;

    public long expiration;

    public ProtoSeafaringOffer()
    {
        expiration = 0;
    }
}
