/*
 * Describes one level of a farm storage type: its level number, item capacity and upgrade cost
 * pairs. level, totalItems and type are marked required, so protobuf-net writes them even at their
 * default values.
 */
using System.Collections.Generic;
using ProtoBuf;
using Engine.Scripts.ProtoDB;

[ProtoContract]
[ProtoDerivedFromData((int)ProtoData.Type.ProtoStorageLevel, typeof(ProtoData))]
public class ProtoStorageLevel : ProtoData
{
    [ProtoMember(2, IsRequired = true)]
    public int level { get; set; }

    [ProtoMember(3, IsRequired = true)]
    public int totalItems { get; set; }

    [ProtoMember(4, IsRequired = false)]
    [ProtoIdArrayReferenceValidator(typeof(ProtoInventoryItem), true)]
    public KeyValuePair<string, int>[] upgradeCosts { get; set; }

    [ProtoMember(5, IsRequired = true)]
    public FarmStorageType type { get; set; }
}
