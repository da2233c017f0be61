/*
 * Serializable co-op challenge theme: a theme id, a merchant name and an icon.
 */
using ProtoBuf;


[ProtoContract]
public class ProtoCoopChallengeTheme
{
    [ProtoMember(2, IsRequired = false)]
    public string themeId;

    [ProtoMember(3, IsRequired = false)]
    public string merchantName;

    [ProtoMember(4, IsRequired = false)]
    public string themeIcon;
}
