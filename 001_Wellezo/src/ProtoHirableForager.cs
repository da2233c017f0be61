/*
 * Protobuf-net ProtoData record that configures a hirable forager. It holds three ProtoSetting
 * keys, cooldown, discount and level-lock integers, whitelisted inventory parts, dialog text keys,
 * a locked-panel icon type, a notification key and an array of integer loot ranges. The data is
 * covered by a class-level ProtoHirableForagerValidator plus reference and range validators on
 * individual fields.
 */
using ProtoBuf;

[ProtoContract]
[ProtoHirableForagerValidator]
[ProtoDerivedFromData(255, typeof(ProtoData))]
public class ProtoHirableForager : ProtoData
{
    /// <summary>
    /// These three fields store ProtoSetting ids, not values; each is required and validated as a
    /// ProtoSetting reference.
    /// </summary>
    [ProtoMember(2, IsRequired = true)]
    [ProtoIdReferenceValidator(typeof(ProtoSetting))]
    public string hireOptionsGameSettingsKey;

    [ProtoMember(3, IsRequired = true)]
    [ProtoIdReferenceValidator(typeof(ProtoSetting))]
    public string trialDurationsGameSettingsKey;
    
    [ProtoMember(4, IsRequired = true)]
    [ProtoIdReferenceValidator(typeof(ProtoSetting))]
    public string rehireDiscountGameSettingsKey;

    /// <summary>
    /// The range validator admits 0 through int.MaxValue, so negative values fail; cooldown,
    /// rehireDiscountDuration and levelLock carry the same bound.
    /// </summary>
    [ProtoMember(5, IsRequired = true)]
    [IntRangeValidator(0, int.MaxValue)]
    public int cooldownDuration;

    [ProtoMember(6, IsRequired = true)]
    public int lootPriceDiscountPct;

    [ProtoMember(7, IsRequired = false)]
    [IntRangeValidator(0, int.MaxValue)]
    public int cooldown;

    [ProtoMember(8, IsRequired = false)]
    [IntRangeValidator(0, int.MaxValue)]
    public int rehireDiscountDuration;

    [ProtoMember(9, IsRequired = false)]
    [IntRangeValidator(0, int.MaxValue)]
    public int levelLock;

    /// <summary>
    /// Each entry must be a ProtoInventoryItem id.
    /// </summary>
    [ProtoMember(10, IsRequired = false)]
    [ProtoIdArrayReferenceValidator(typeof(ProtoInventoryItem))]
    public string[] WhitelistedParts;

    /// <summary>
    /// The text keys below are validated against "Dialogs", except cooldownDoneLocalNotifKey, which
    /// uses "App".
    /// </summary>
    [ProtoMember(11, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string levelLockedTitleKey;
    
    [ProtoMember(12, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string levelLockedDescriptionKey;
    
    [ProtoMember(13, IsRequired = false)]
    public GenericLockedPanel.IconType levelLockedIconType;

    [ProtoMember(14, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string hireNoneDescriptionKey;

    [ProtoMember(15, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string trialHireDescriptionKey;

    [ProtoMember(16, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string hireDescriptionKey;

    [ProtoMember(17, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string rehireDiscountDescriptionKey;

    [ProtoMember(18, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string searchDescriptionKey;

    [ProtoMember(19, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string searchCompleteDescriptionKey;

    [ProtoMember(20, IsRequired = false)]
    [StringReferenceValidator("Dialogs")]
    public string cooldownDescriptionKey;

    [ProtoMember(21, IsRequired = false)]
    [StringReferenceValidator("App")]
    public string cooldownDoneLocalNotifKey;

    /// <summary>
    /// Array of Range&lt;int&gt; values with no validator attached.
    /// </summary>
    [ProtoMember(22, IsRequired = false)] 
    public Range<int>[] lootOptions;
}
