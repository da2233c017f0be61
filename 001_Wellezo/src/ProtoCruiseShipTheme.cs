/*
 * Data contracts for a cruise ship theme: visual paths and a bundle name, plus a list of visitors,
 * each with prefab and visual names and arrays of name and dialog keys.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
[ProtoDerivedFromData (285, typeof(ProtoData))]
public class ProtoCruiseShipTheme : ProtoData
{
	[ProtoMember(4, IsRequired = false)]
	public string dockDressingVisualPath { get; set; }

	[ProtoMember(5, IsRequired = false)]
	public string shipVisualPath { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public string themeBundleName { get; set; }

	[ProtoMember(7, IsRequired = false)]
	public List<ProtoCruiseShipVisitor> visitors{get;set;}

}

/// <summary>
/// Nested contract without ProtoDerivedFromData that appears here as an element of visitors. Its
/// tags skip 1 and 3.
/// </summary>
[ProtoContract]
public class ProtoCruiseShipVisitor
{
	[ProtoMember(2, IsRequired=false)]
	public string themeId {get;set;}

	[ProtoMember(4, IsRequired=false)]
	public string visitorPrefab {get;set;}

	[ProtoMember(5, IsRequired=false)]
	public string visitorVisual {get;set;}

	[ProtoMember(6, IsRequired=false)]
	public string visitorHeadVisual {get;set;}

	[ProtoMember(7, IsRequired=false)]
	public string[] visitorNames {get;set;}

	[ProtoMember(8, IsRequired=false)]
	public string[] requestDialogKeys {get;set;}

	[ProtoMember(9, IsRequired=false)]
	public string[] rewardDialogKeys {get;set;}
}
