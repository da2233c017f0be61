/*
 * ProtoData record, registered as derived id 261, holding three optional strings: a title
 * localization key, an image name and a link URL.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(261,typeof(ProtoData))]
public class ProtoCommunityLink : ProtoData {
    public ProtoCommunityLink():base() {}

    [ProtoMember(2, IsRequired = false)]
    public string title_locKey;

    [ProtoMember(3, IsRequired = false)]
    public string image_name;

    [ProtoMember(4, IsRequired = false)]
    public string link_URL;
}
