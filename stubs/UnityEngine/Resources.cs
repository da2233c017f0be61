// Stand-in for the Unity engine's assets and Resources.Load: a text or binary asset is read from a
// file under Application.dataPath/Resources (path plus .txt, .json or .bytes); a prefab, material
// or other asset that the project does not hold is a blank placeholder, made once per path. A prefab
// the project holds is a file path plus .prefab.json: its components by type name, each with the
// values of its fields ("clips" names an Animation's clips; a component or object is named by its
// path under the object, "." for itself), and its children, each the same with its position.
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
	}

	public class Material : Object
	{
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
				if (File.Exists(prefab)) Build(asset, JsonDocument.Parse(File.ReadAllText(prefab)).RootElement);
				return asset;
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) return (Object)Activator.CreateInstance(type);
			return null;
		}

		static void Build(GameObject go, JsonElement prefab)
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
					Build(child, entry);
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
						SetValue(component, value);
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
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type owner = component.GetType();
			FieldInfo field = owner.GetField(value.Name, flags);
			PropertyInfo property = field == null ? owner.GetProperty(value.Name, flags) : null;
			Type type = field != null ? field.FieldType : property.PropertyType;
			object converted;
			if (value.Value.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(type))
			{
				string path = value.Value.GetString();
				GameObject target = path == "." ? component.gameObject : component.transform.Find(path).gameObject;
				converted = type == typeof(GameObject) ? (object)target : target.GetComponent(type);
			}
			else if (type == typeof(Vector3))
			{
				float[] v = value.Value.EnumerateArray().Select(e => e.GetSingle()).ToArray();
				converted = new Vector3(v[0], v[1], v[2]);
			}
			else
			{
				converted = JsonSerializer.Deserialize(value.Value.GetRawText(), type);
			}
			if (field != null) field.SetValue(component, converted);
			else property.SetValue(component, converted);
		}
	}
}
