/*
 * Sound record: file list with a list validator, loop, volume, group, 3D and duplicate controls,
 * all optional except overrideMaxDuplicates.
 */
using ProtoBuf;
using System.ComponentModel;

[ProtoContract, ProtoSoundValidator]
public class ProtoSound : ProtoData
{
	[ProtoMember(2, IsRequired=false), SoundListValidator]
	public string[] soundFiles { get; set; }

	[ProtoMember(3, IsRequired=false)]
	public bool loop { get; set; }

	[ProtoMember(4, IsRequired=false)]
	public float volume { get; set; }

	[ProtoMember(5, IsRequired=false)]
	public ProtoSoundGroup group { get; set; }

	[ProtoMember(6, IsRequired=false)]
	public bool forceStinger { get; set; }

	[ProtoMember(7, IsRequired=false)]
	public bool is3D { get; set; }

	/// <summary>
	/// IsRequired makes protobuf-net write this field even at 0, the value DefaultValue declares.
	/// </summary>
	[ProtoMember(8, IsRequired=true), DefaultValue(0)]
	public int overrideMaxDuplicates;

	[ProtoMember(9, IsRequired=false)]
	public bool overrideDuplicateOverlapFrames { get; set; }

	[ProtoMember(10, IsRequired=false)]
	public bool muteDuringGameLoad { get; set; }
}
