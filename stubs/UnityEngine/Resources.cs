// Stand-in for the Unity engine's assets and Resources.Load: a text or binary asset is read from a
// file under Application.dataPath/Resources (path plus .txt, .json or .bytes); a prefab, material
// or other asset that the project does not hold is a blank placeholder, made once per path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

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
			if (type == typeof(GameObject) || type == typeof(Object)) return GameObject.CreateAsset(Path.GetFileName(path));
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) return (Object)Activator.CreateInstance(type);
			return null;
		}
	}
}
