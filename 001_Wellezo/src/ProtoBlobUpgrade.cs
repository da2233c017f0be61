/*
 * Describes one save-data upgrade step as a ProtoData record registered under derived id 259. It
 * holds the range of versions it upgrades from, the single version it produces, and up to four
 * part-specific upgrades.
 */
using UnityEngine;
using System;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(259,typeof(ProtoData))]
public class ProtoBlobUpgrade : ProtoData {
    public ProtoBlobUpgrade():base() {}

    [RangeValidator(RangeValidator.RangeType.intType)]
    [ProtoMember(2, IsRequired = true)]
    public Range<int> fromVersions { get; set;}

    [ProtoMember(3, IsRequired = true)]
    public int toVersion { get; set; }

    [ProtoMember(4, IsRequired = true)]
    public ProtoBlobExpansionsUpgrade expansionsUpgrade;

    [ProtoMember(5, IsRequired = true)]
    public ProtoBlobEntitiesUpgrade entitiesUpgrade;

    [ProtoMember(6, IsRequired = true)]
    public ProtoBlobHeroesUpgrade heroesUpgrade;

    [ProtoMember(7, IsRequired = true)]
    public ProtoBlobEntityTransformsUpgrade entityTransformsUpgrade;

    /// <summary>
    /// Runs the parts in a fixed order: expansions, entities, heroes, then entity transforms. A
    /// part left null is skipped, so a record can carry only the steps it needs.
    /// </summary>
    public void perform() {
        if(expansionsUpgrade != null) {
            expansionsUpgrade.perform();
        }
        if(entitiesUpgrade != null) {
            entitiesUpgrade.perform();
        }
        if(heroesUpgrade != null) {
            heroesUpgrade.perform();
        }
        if (entityTransformsUpgrade != null)
            entityTransformsUpgrade.perform();
    }
}
