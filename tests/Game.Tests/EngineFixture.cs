using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene and one clock, as the engine does, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Starts every test on an empty scene with the clock at zero.</summary>
	public abstract class EngineTest
	{
		protected EngineTest()
		{
			EngineLoop.Reset();
		}
	}
}
