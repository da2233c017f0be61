using System;

namespace Wellezo.Core.ZLogger
{
	/// <summary>A named log; its lines go to the engine's console, prefixed with the name.</summary>
	public class Logger
	{
		private readonly string _name;

		public Logger(Type type)
		{
			_name = type.Name;
		}

		public void Error(Exception exception, string message)
		{
			UnityEngine.Debug.LogError("[" + _name + "] " + message + " " + exception);
		}
	}
}
