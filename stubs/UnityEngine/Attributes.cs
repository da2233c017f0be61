// Stand-in for the Unity engine's attributes that the game's classes carry: they only mark the
// code for the engine's editor and serializer, and mean nothing to the stand-in's frame loop,
// but RequireComponent, which GameObject.AddComponent honours.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type[] Types;
		/// <summary>
		/// Only one and two types are taken here; Unity's RequireComponent also has a three-type
		/// form.
		/// </summary>
		public RequireComponent(Type requiredComponent) { Types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { Types = new[] { requiredComponent, requiredComponent2 }; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class PropertyAttribute : Attribute { }

	public sealed class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	public sealed class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	public sealed class TextAreaAttribute : PropertyAttribute { }

	public sealed class MultilineAttribute : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;
		/// <summary>
		/// Only the name form exists here; Unity's ContextMenu also takes a validate flag and a
		/// priority.
		/// </summary>
		public ContextMenu(string itemName) { menuItem = itemName; }
	}
}

namespace UnityEngine.Scripting
{
	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	public class PreserveAttribute : Attribute
	{
		/// <summary>Keep every member of the type too.</summary>
		public bool AllMembers;
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		readonly string _oldName;
		public FormerlySerializedAsAttribute(string oldName) { _oldName = oldName; }
		public string oldName { get { return _oldName; } }
	}
}
