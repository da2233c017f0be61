// Stand-in for NGUI's grid and table (a third-party Unity UI library that no registry serves):
// Reposition lays the active children out in order, by name when sorted, in rows of maxPerLine.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;

	public List<Transform> GetChildList()
	{
		var children = new List<Transform>();
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) children.Add(child);
		return sorted ? children.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList() : children;
	}

	public Transform GetChild(int index)
	{
		List<Transform> children = GetChildList();
		return index < children.Count ? children[index] : null;
	}

	public virtual void Reposition()
	{
		List<Transform> children = GetChildList();
		for (int i = 0; i < children.Count; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			children[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
		}
	}
}

public class UITable : UIGrid
{
	public int columns
	{
		get { return maxPerLine; }
		set { maxPerLine = value; }
	}
}
