using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: makes the boot GameObject with the game's start component and runs the
/// engine stand-in's frame loop for a fixed number of frames, then exits.
/// </summary>
public static class Program
{
	const int Frames = 300;

	public static int Main(string[] args)
	{
		var boot = new GameObject("Boot");
		boot.AddComponent<GameUpdateBehaviour>();
		EngineLoop.RunFrames(Frames);
		Console.WriteLine("Ran {0} frames, {1:F1} seconds of game time.", Time.frameCount, Time.time);
		return 0;
	}
}
