/*
 * Defines a targeted in-app purchase offer: a list of package names, an offer type, a requirements
 * expression, and a player purchase category and tier.
 */
using System.Collections.Concurrent;
using ProtoBuf;


[ProtoContract]
public class ProtoTargetedIAPInfo
{
	[ProtoMember(1, IsRequired = false)]
	public string IAPPackageName;
}


[ProtoContract]
[ProtoDerivedFromData(224, typeof(ProtoData))]
public class ProtoTargetedIAP : ProtoData
{

	/// <summary>
	/// The list starts as an empty array, so an instance built in code never has a null package
	/// list.
	/// </summary>
	[ProtoMember(2, IsRequired = false)]
	public ProtoTargetedIAPInfo[] IAPPackages = new ProtoTargetedIAPInfo[0];

	[ProtoMember(3, IsRequired = false)]
	public TargetedIAPType IAPType;

	[ProtoMember(4, IsRequired = false)]
	public ProtoExpression requirements;

	[ProtoMember(5, IsRequired = false)]
	public PlayerPurchaseCategory category;

	[ProtoMember(6, IsRequired = false)]
	public PlayerPurchaseTier tier;
}
