/*
 * News item shown to the player, typed as MOTD, hint, update or yellow box, with an optional icon,
 * MOTD id, external URL and show-requirements expression.
 */
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData(278, typeof(ProtoData))]
public class ProtoGameNews : ProtoData
{
	public enum NEWSTYPE
	{
		MOTD,
		HINT,
		UPDATE,
		YELLOWBOX
	}

	[ProtoMember(2, IsRequired = true)]
	public ProtoGameNews.NEWSTYPE type {get;set;}

	[ProtoMember(3, IsRequired = false), IconReferenceValidator()]
	public string icon {get;set;}

	[ProtoMember(4, IsRequired = false)]
	public string motdId {get;set;}

	[ProtoMember(5, IsRequired = false)]
	public string externalURL {get; set;}

	[ProtoMember(6, IsRequired = false)]
	public ProtoExpression showRequirements { get; set; }
}
