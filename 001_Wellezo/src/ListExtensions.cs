using System;
using System.Collections.Generic;

/// <summary>Reads of lists that stay inside the list.</summary>
public static class ListExtensions
{
	/// <summary>The items from index, at most count of them; an empty list past the end.</summary>
	public static List<T> GetRangeSafe<T>(this List<T> list, int index, int count)
	{
		index = Math.Max(0, Math.Min(index, list.Count));
		return list.GetRange(index, Math.Max(0, Math.Min(count, list.Count - index)));
	}
}
