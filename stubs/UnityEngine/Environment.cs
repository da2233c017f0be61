// Stand-in for the Unity engine's Random, Application, Screen and SystemInfo: plain values for a
// desktop host. Random is seeded so that runs repeat; the device id can be set, as if the game moved
// to another device.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_random = new System.Random(12345);

		public static void InitState(int seed) { s_random = new System.Random(seed); }
		public static float value { get { return (float)s_random.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Spanish,
		Italian,
		Portuguese,
		Dutch,
		Japanese,
		Korean,
		Chinese,
		ChineseSimplified,
		ChineseTraditional,
		Russian,
		Unknown
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Save");
		public static string version { get { return "1.0"; } }

		public static void Quit() { EngineLoop.Quit(); }

		/// <summary>The URLs the game asked the device to open, oldest first; no browser opens here.</summary>
		public static readonly System.Collections.Generic.List<string> OpenedUrls = new System.Collections.Generic.List<string>();

		public static void OpenURL(string url) { OpenedUrls.Add(url); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Desktop"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceUniqueIdentifier { get; set; } = Environment.MachineName;
	}
}
