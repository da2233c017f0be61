/*
 * Lists UI asset setup as protobuf data: atlas and dialog prefab names, atlases marked as
 * alpha-split, and a lookup from component type name to prefab name. All members are optional and
 * are only stored here.
 */
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;
[ProtoBuf.ProtoContract, ProtoSkipOverrideCodeGen]
[ProtoUIValidator]
public class ProtoUIManagerData : ProtoData
{
	[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
	public string[] atlasPrefabs
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(3, IsRequired = false)]
	public string[] dialogPrefabs
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(4, IsRequired = false)]
	public string[] alphaSplittedAtlases
	{
		get;
		set;
	}

	/// <summary>
	/// Keys and values are plain strings, so a lookup depends on callers using the same type-name
	/// spelling.
	/// </summary>
	[global::ProtoBuf.ProtoMember(5, IsRequired = false)]
	public Dictionary<string, string> prefabNameFromComponentType
	{
		get;
		set;
	}

	public ProtoUIManagerData()
	{
	}
}
