/*
 * Describes a map zone as protobuf data: a scene file with a root node, an active flag, a tile
 * origin with X and Y tile counts, and a string-keyed table of raw byte arrays. Every member is
 * marked optional, so a message can omit any of them.
 */
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;
[ProtoBuf.ProtoContract, ProtoSkipOverrideCodeGen]
public class ProtoMapZone : ProtoData
{
	[global::ProtoBuf.ProtoMember(2, IsRequired = false)]
	public string sceneFileName
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(3, IsRequired = false)]
	public string sceneRootNode
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(4, IsRequired = false)]
	public bool isActive
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(5, IsRequired = false)]
	public int xTileOrigin
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(6, IsRequired = false)]
	public int yTileOrigin
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(7, IsRequired = false)]
	public int tilesX
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(8, IsRequired = false)]
	public int tilesY
	{
		get;
		set;
	}

	/// <summary>
	/// The values are opaque byte arrays; nothing in this class reads or decodes them, so whoever
	/// fills the table decides what each key and payload mean.
	/// </summary>
	[global::ProtoBuf.ProtoMember(9, IsRequired = false)]
	public Dictionary<string, byte[]> content
	{
		get;
		set;
	}

	[global::ProtoBuf.ProtoMember(10, IsRequired = false)]
	public bool isEverything
	{
		get;
		set;
	}

	public ProtoMapZone()
	{
	}
}
