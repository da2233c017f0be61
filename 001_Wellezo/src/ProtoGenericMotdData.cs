/*
 * ProtoData record (derived id 260) for a message-of-the-day screen. It holds title, subtitle and
 * button localization keys, a button message name, and three content slots, each with title and
 * description keys, an image and a visual head UI name. It also names a target map entity with x,
 * y and zoom offsets.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(260, typeof(ProtoData))]
public class ProtoGenericMotdData : ProtoData {
    public ProtoGenericMotdData() {}
    
    [ProtoMember(2, IsRequired = false)]
    public string title_locKey;

    [ProtoMember(3, IsRequired = false)]
    public string subtitle_locKey;

    [ProtoMember(4, IsRequired = false)]
    public string button_locKey;

    [ProtoMember(5, IsRequired = false)]
    public string button_messageName;

    /// <summary>
    /// content1, content2 and content3 repeat the same four fields under consecutive tags, four per
    /// slot, from 6 to 17.
    /// </summary>
    [ProtoMember(6, IsRequired = false)]
    public string content1_title_locKey;

    [ProtoMember(7, IsRequired = false)]
    public string content1_desc_locKey;

    [ProtoMember(8, IsRequired = false)]
    public string content1_image;

    [ProtoMember(9, IsRequired = false)]
    public string content1_visualHeadUI;

    [ProtoMember(10, IsRequired = false)]
    public string content2_title_locKey;

    [ProtoMember(11, IsRequired = false)]
    public string content2_desc_locKey;

    [ProtoMember(12, IsRequired = false)]
    public string content2_image;

    [ProtoMember(13, IsRequired = false)]
    public string content2_visualHeadUI;

    [ProtoMember(14, IsRequired = false)]
    public string content3_title_locKey;

    [ProtoMember(15, IsRequired = false)]
    public string content3_desc_locKey;

    [ProtoMember(16, IsRequired = false)]
    public string content3_image;

    [ProtoMember(17, IsRequired = false)]
    public string content3_visualHeadUI;

    [ProtoMember(18, IsRequired = false)]
    public string target_map_entity;

    /// <summary>
    /// These three offsets read as 0 when absent.
    /// </summary>
    [ProtoMember(19, IsRequired = false)]
    public float target_offset_x;

    [ProtoMember(20, IsRequired = false)]
    public float target_offset_y;

    [ProtoMember(21, IsRequired = false)]
    public float target_offset_zoom;
}
