using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The darkened frame behind full-screen dialogs: each dialog that wants it pushes a state and
/// pops it when it goes; the frame shows while any state is pushed.
/// </summary>
public static class Vignette
{
	private static readonly List<GameObject> s_owners = new List<GameObject>();

	public static void PushState(GameObject owner)
	{
		s_owners.Add(owner);
	}

	public static void PopState(GameObject owner)
	{
		s_owners.Remove(owner);
	}
}
