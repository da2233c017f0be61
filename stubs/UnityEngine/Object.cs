// Stand-in for the Unity engine's UnityEngine.Object: the engine is not served by any registry,
// so this keeps only what the game's files call: names, destruction, cloning and lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId = 1;
		readonly int _instanceId = s_nextId++;
		internal bool _destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() { return _instanceId; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static implicit operator bool(Object obj) { return !IsNull(obj); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return _instanceId; }

		static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj._destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() { _destroyed = true; }

		public static void DontDestroyOnLoad(Object target) { }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Instantiate(original);
			GameObject go = clone as GameObject ?? (clone as Component)?.gameObject;
			if (go != null) go.transform.position = position;
			return clone;
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null); }

		public static Object Instantiate(Object original, Transform parent)
		{
			if (original is GameObject go) return go.Clone(parent);
			if (original is Component c)
			{
				GameObject copy = c.gameObject.Clone(parent);
				return copy.GetComponents<Component>()[Array.IndexOf(c.gameObject.GetComponents<Component>(), c)];
			}
			Object clone = (Object)original.MemberwiseClone();
			clone.name = original.name + "(Clone)";
			return clone;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.AllActive().SelectMany(g => g.GetComponents<Component>()).OfType<T>().ToArray();
		}
	}
}
