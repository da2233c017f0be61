using System;

/// <summary>
/// Declares a game data class as a protobuf subtype of its base: the same as a ProtoInclude of
/// this class on the base, with the same tag, but kept beside the subclass. The game data
/// serializers register every such pair before the data is read.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class ProtoDerivedFromDataAttribute : Attribute
{
	public readonly int tag;
	public readonly Type baseType;

	public ProtoDerivedFromDataAttribute(int tag, Type baseType)
	{
		this.tag = tag;
		this.baseType = baseType;
	}
}
