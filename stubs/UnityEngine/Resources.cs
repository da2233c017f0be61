// Stand-in for the Unity engine's assets and Resources.Load: a text or binary asset is read from a
// file under Application.dataPath/Resources (path plus .txt, .json or .bytes); a prefab, material
// or other asset that the project does not hold is a blank placeholder, made once per path. A prefab
// the project holds is a file path plus .prefab.json: its components by type name, each with the
// values of its fields ("clips" names an Animation's clips; a component or object is named by its
// path from the object, "." for itself and ".." for its parent, with ":Type" after the path to name
// one of the object's components, else a prefab by its path; an enum by name; an array, a list or a
// [Serializable] class member by member), and its children, each the same with its position and
// whether it starts active ("active": false). The values are set once every object and component of
// the prefab is there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? string.Empty)) { }

		public TextAsset(byte[] bytes) { _bytes = bytes; }

		public byte[] bytes { get { return _bytes; } }
		public string text { get { return Encoding.UTF8.GetString(_bytes); } }

		/// <summary>The asset's text, as the engine gives it.</summary>
		public override string ToString() { return text; }
	}

	public class Material : Object
	{
		public Material() { }

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes", "" };

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object asset;
			if (s_loaded.TryGetValue(key, out asset)) return asset;
			asset = Create(path, systemTypeInstance);
			if (asset != null)
			{
				asset.name = Path.GetFileName(path);
				s_loaded[key] = asset;
			}
			return asset;
		}

		static Object Create(string path, Type type)
		{
			if (type == typeof(TextAsset))
			{
				foreach (string extension in s_textExtensions)
				{
					string file = Path.Combine(Application.dataPath, "Resources", path + extension);
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file));
				}
				return null;
			}
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				GameObject asset = GameObject.CreateAsset(Path.GetFileName(path));
				string prefab = Path.Combine(Application.dataPath, "Resources", path + ".prefab.json");
				if (File.Exists(prefab))
				{
					var values = new List<Action>();
					Build(asset, JsonDocument.Parse(File.ReadAllText(prefab)).RootElement, values);
					values.ForEach(setValue => setValue());
				}
				return asset;
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) return (Object)Activator.CreateInstance(type);
			return null;
		}

		static void Build(GameObject go, JsonElement prefab, List<Action> values)
		{
			JsonElement list;
			if (prefab.TryGetProperty("children", out list))
			{
				foreach (JsonElement entry in list.EnumerateArray())
				{
					var child = new GameObject(entry.GetProperty("name").GetString());
					child.transform.SetParent(go.transform, false);
					JsonElement position;
					if (entry.TryGetProperty("position", out position))
					{
						float[] v = position.EnumerateArray().Select(e => e.GetSingle()).ToArray();
						child.transform.localPosition = new Vector3(v[0], v[1], v[2]);
					}
					JsonElement active;
					if (entry.TryGetProperty("active", out active)) child.SetActive(active.GetBoolean());
					Build(child, entry, values);
				}
			}
			if (prefab.TryGetProperty("components", out list))
			{
				foreach (JsonElement entry in list.EnumerateArray())
				{
					string name = entry.GetProperty("type").GetString();
					Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
					Component component = go.GetComponent(type) ?? go.AddComponent(type);
					foreach (JsonProperty value in entry.EnumerateObject().Where(v => v.Name != "type"))
						values.Add(() => SetValue(component, value));
				}
			}
		}

		static void SetValue(Component component, JsonProperty value)
		{
			if (component is Animation animation && value.Name == "clips")
			{
				foreach (JsonElement clip in value.Value.EnumerateArray())
					animation.AddClip(new AnimationClip { name = clip.GetString(), length = 1f }, clip.GetString());
				return;
			}
			SetMember(component, component, value);
		}

		static void SetMember(Component component, object owner, JsonProperty value)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FieldInfo field = owner.GetType().GetField(value.Name, flags);
			PropertyInfo property = field == null ? owner.GetType().GetProperty(value.Name, flags) : null;
			object converted = Convert(component, field != null ? field.FieldType : property.PropertyType, value.Value);
			if (field != null) field.SetValue(owner, converted);
			else property.SetValue(owner, converted);
		}

		/// <summary>
		/// The value as the field's type: an object by its path under the component's object (else a
		/// prefab by its asset path), an enum by name, and an array (of objects too) or [Serializable]
		/// class member by member.
		/// </summary>
		static object Convert(Component component, Type type, JsonElement value)
		{
			object converted;
			if (value.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(type))
			{
				string[] reference = value.GetString().Split(':');
				Transform found = Find(component.transform, reference[0]);
				GameObject target = found != null ? found.gameObject : Load<GameObject>(reference[0]);
				converted = type == typeof(GameObject) ? (object)target : reference.Length > 1 ? target.GetComponent(reference[1]) : target.GetComponent(type);
			}
			else if (type.IsEnum && value.ValueKind == JsonValueKind.String)
			{
				converted = Enum.Parse(type, value.GetString());
			}
			else if (type.IsArray && value.ValueKind == JsonValueKind.Array && (typeof(Object).IsAssignableFrom(type.GetElementType()) || type.GetElementType().IsSerializable && !type.GetElementType().IsPrimitive && type.GetElementType() != typeof(string)))
			{
				JsonElement[] items = value.EnumerateArray().ToArray();
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Convert(component, type.GetElementType(), items[i]), i);
				converted = array;
			}
			else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value.ValueKind == JsonValueKind.Array)
			{
				var list = (System.Collections.IList)Activator.CreateInstance(type);
				foreach (JsonElement item in value.EnumerateArray()) list.Add(Convert(component, type.GetGenericArguments()[0], item));
				converted = list;
			}
			else if (value.ValueKind == JsonValueKind.Object && type.IsClass && type.IsSerializable)
			{
				converted = Activator.CreateInstance(type, true);
				foreach (JsonProperty member in value.EnumerateObject()) SetMember(component, converted, member);
			}
			else if (type == typeof(Vector3))
			{
				float[] v = value.EnumerateArray().Select(e => e.GetSingle()).ToArray();
				converted = new Vector3(v[0], v[1], v[2]);
			}
			else
			{
				converted = JsonSerializer.Deserialize(value.GetRawText(), type);
			}
			return converted;
		}

		/// <summary>The object at the path from the transform: "." is the object itself and ".." its parent.</summary>
		static Transform Find(Transform from, string path)
		{
			foreach (string part in path.Split('/'))
			{
				if (from == null) return null;
				from = part == "." ? from : part == ".." ? from.parent : from.Find(part);
			}
			return from;
		}
	}
}
