// Stand-in for the Unity engine's Shader: the engine's built-in shaders are named, and Find hands
// back one of that name (the stand-in draws nothing, so every name is a built-in one).
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}
}
