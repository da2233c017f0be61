/*
 * Protobuf-net ProtoData record holding a list of weighted entries. Each entry carries a validated
 * proto id, a float weight, an optional maximum count and a custom expression.
 */
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract()]
[ProtoDerivedFromData(250, typeof(ProtoData))]
public class ProtoWeightedListOfProtoIds: ProtoData
{
    [ProtoContract]
    public class Entry
    {
        public const int UNSET_MAX_COUNT = -1;
        
        private enum Fields
        {
            PROTO_ID = 1,
            WEIGHT = 2,
            MAX_COUNT = 3,
            EXPRESSION = 4,

            LAST
        }
        
        [ProtoMember((int)Fields.PROTO_ID, IsRequired = false)]
        [ProtoIdReferenceValidator]
        public string protoId;
        
        [ProtoMember((int)Fields.WEIGHT, IsRequired = false)]
        public float weight;

        /// <summary>
        /// Defaults to UNSET_MAX_COUNT, which is -1, to mark the count as unset; any other value is
        /// a configured count.
        /// </summary>
        [ProtoMember((int)Fields.MAX_COUNT, IsRequired = false)] 
        public int maxCount = UNSET_MAX_COUNT;

        [ProtoMember((int)Fields.EXPRESSION, IsRequired = false)]
        public ProtoExpression customExpression;
    }

    private enum Fields
    {
        WEIGHTED_LIST = 2,

        LAST
    }
    
    /// <summary>
    /// Uses tag 2 via Fields.WEIGHTED_LIST; the list stays null until it is assigned.
    /// </summary>
    [ProtoMember((int)Fields.WEIGHTED_LIST, IsRequired = false)] public List<Entry> weightedList;
}
