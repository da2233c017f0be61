using System.Collections.Generic;

/// <summary>Shuffling lists and arrays in place, with the engine's random numbers.</summary>
public static class Shuffle
{
	/// <summary>Puts the elements in a random order (Fisher-Yates), every order equally likely.</summary>
	public static void InPlaceShuffle<T>(this IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T swap = list[i];
			list[i] = list[j];
			list[j] = swap;
		}
	}
}
