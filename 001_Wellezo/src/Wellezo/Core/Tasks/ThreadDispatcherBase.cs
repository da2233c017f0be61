using System;

namespace Wellezo.Core.Tasks
{
	/// <summary>Runs actions on the engine's main thread, for task continuations that touch the engine.</summary>
	public abstract class ThreadDispatcherBase
	{
		public abstract void Invoke(Action action);
	}
}
