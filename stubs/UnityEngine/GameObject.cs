// Stand-in for the Unity engine's GameObject: a named node in the scene holding components,
// with active state and children through its Transform. Messages are run the way the engine runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		static readonly List<GameObject> s_roots = new List<GameObject>();
		readonly List<Component> _components = new List<Component>();
		bool _activeSelf = true;
		bool _isAsset;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_components.Add(new Transform { _gameObject = this });
			s_roots.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return !_isAsset && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>A GameObject that is an asset (a prefab) rather than part of the scene.</summary>
		internal static GameObject CreateAsset(string name)
		{
			var asset = new GameObject(name) { _isAsset = true };
			s_roots.Remove(asset);
			return asset;
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (value == _activeSelf) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy) PropagateActive(activeInHierarchy);
		}

		internal void PropagateActive(bool active)
		{
			if (_destroyed || !_activeSelf) return;
			foreach (MonoBehaviour mb in _components.OfType<MonoBehaviour>().ToList())
			{
				if (active) mb.Activate();
				else mb.Deactivate();
			}
			foreach (Transform child in transform.Children.ToList()) child.gameObject.PropagateActive(active);
		}

		internal static void SetRoot(GameObject go, bool isRoot)
		{
			s_roots.Remove(go);
			if (isRoot) s_roots.Add(go);
		}

		internal static List<GameObject> Roots() { return s_roots.ToList(); }

		internal static IEnumerable<GameObject> AllActive()
		{
			foreach (GameObject root in s_roots.ToList())
				foreach (GameObject go in root.SelfAndDescendants())
					if (go.activeInHierarchy) yield return go;
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in transform.Children.ToList())
				foreach (GameObject go in child.gameObject.SelfAndDescendants()) yield return go;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				GameObject root = AllActive().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0]);
				Transform found = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
				return parts.Length == 1 ? root : found?.gameObject;
			}
			return AllActive().FirstOrDefault(g => g.name == name);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			foreach (object attr in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type required in ((RequireComponent)attr).Types)
					if (GetComponent(required) == null) AddComponent(required);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
			return c;
		}

		public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return _components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return _components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g._components.OfType<T>()).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched too, which Unity's GetComponentInParent skips unless
			// told to include them.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options are ignored, so no error comes when nothing receives the message, as
			// Unity gives for RequireReceiver.
			foreach (MonoBehaviour mb in _components.OfType<MonoBehaviour>().ToList()) mb.CallMessage(methodName, value);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (GameObject go in SelfAndDescendants().ToList()) go.SendMessage(methodName, value, options);
		}

		internal void RemoveComponent(Component c) { _components.Remove(c); }

		internal override void DestroyNow()
		{
			if (_destroyed) return;
			foreach (Transform child in transform.Children.ToList()) child.gameObject.DestroyNow();
			bool active = activeInHierarchy;
			transform.Detach();
			s_roots.Remove(this);
			foreach (Component c in Enumerable.Reverse(_components.ToList())) c.DestroyComponent(active);
			base.DestroyNow();
		}

		/// <summary>
		/// A copy of the object and its children, as the engine's Instantiate makes it: the game's
		/// components copy their serialized fields (public or [SerializeField]) and start the others
		/// at their initial values, the engine's and libraries' components copy their state, and the
		/// copies' fields that pointed into the original (its objects and components) point into the copy.
		/// </summary>
		internal GameObject Clone(Transform parent)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Clone(parent, copies);
			copy._activeSelf = false;
			foreach (Object clone in copies.Values.OfType<MonoBehaviour>())
			{
				object initial = null;
				for (Type type = clone.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (type.Assembly != typeof(GameObject).Assembly && !IsSerializedField(field))
						{
							initial = initial ?? Activator.CreateInstance(clone.GetType(), true);
							field.SetValue(clone, field.GetValue(initial));
							continue;
						}
						object value = field.GetValue(clone);
						// A null field stays null in the copy, where Unity fills a null field of a
						// serializable class with a new instance.
						if (value != null) field.SetValue(clone, CopySerialized(value, copies));
					}
				}
			}
			copy.SetActive(_activeSelf);
			return copy;
		}

		/// <summary>Whether the engine saves the field with its object: a public or [SerializeField] field of a type it saves.</summary>
		static bool IsSerializedField(FieldInfo field)
		{
			return !field.IsNotSerialized && !field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && IsSerializedType(field.FieldType);
		}

		static bool IsSerializedType(Type type)
		{
			if (type.IsArray) return IsSerializedType(type.GetElementType());
			// Nested lists and arrays pass this check, though Unity does not serialize them.
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializedType(type.GetGenericArguments()[0]);
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| (type.IsValueType && type.Assembly == typeof(GameObject).Assembly)
				|| (type.IsSerializable && !type.IsGenericType && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly);
		}

		/// <summary>
		/// The field's value in the copy: an object of the original as its copy, an array or list
		/// copied item by item, and a [Serializable] class copied, with its fields the same way.
		/// </summary>
		static object CopySerialized(object value, Dictionary<Object, Object> copies)
		{
			Object target;
			if (value is Object original) return copies.TryGetValue(original, out target) ? target : original;
			Type type = value.GetType();
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) != null) copy.SetValue(CopySerialized(copy.GetValue(i), copies), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (System.Collections.IList)Activator.CreateInstance(type);
				foreach (object entry in (System.Collections.IList)value) list.Add(entry == null ? null : CopySerialized(entry, copies));
				return list;
			}
			if (!IsGameSerialized(type)) return value;
			object item = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (field.GetValue(item) is object member) field.SetValue(item, CopySerialized(member, copies));
			}
			return item;
		}

		static bool IsGameSerialized(Type type)
		{
			return type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly;
		}

		GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(name + "(Clone)") { layer = layer, tag = tag, _activeSelf = false };
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in _components.Skip(1))
			{
				var cc = (Component)c.CloneShallow();
				copies[c] = cc;
				cc._gameObject = copy;
				copy._components.Add(cc);
				if (cc is MonoBehaviour mb) mb.ResetLifecycle();
			}
			foreach (Transform child in transform.Children.ToList())
			{
				GameObject childCopy = child.gameObject.Clone(copy.transform, copies);
				childCopy.name = child.gameObject.name;
			}
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy._activeSelf = _activeSelf;
			return copy;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
