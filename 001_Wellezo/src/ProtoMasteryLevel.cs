using ProtoBuf;

[ProtoContract]
public class ProtoMasteryLevel
{
    /// <summary>
    /// Levels are listed in ProtoRuin.masteryLevels. The points requirement and the expected
    /// minutes describe the same step.
    /// </summary>
    [ProtoMember(1, IsRequired = false)]
    public int masteryLevel { get; set; } // internal level in the sense of '1 to master'

    [ProtoMember(2, IsRequired = false)]
    public int masteryPointsRequirement { get; set; } // how many people must be dropped

    [ProtoMember(3, IsRequired = false)]
    public int desiredMins { get; set; } // amount of time expected for players to drop the above mastery points

    [ProtoMember(4, IsRequired = false)]
    public string lootTableId { get; set; } // lootTable roll when this mastery level is reached
}
