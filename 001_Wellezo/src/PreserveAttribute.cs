using System;

/// <summary>
/// Tells the linker to keep the marked type (and, with AllMembers, every member of it), since
/// scripted actions are only ever created by name.
/// </summary>
[AttributeUsage(AttributeTargets.All, Inherited = false)]
public sealed class PreserveAttribute : Attribute
{
	public bool AllMembers;
	public bool Conditional;
}
