using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Keeps the board's visitor spawn nodes and the visitors standing on them.</summary>
public class VisitorSpawnController : MonoBehaviour
{
	private readonly List<VisitorSpawnNode> _nodes = new List<VisitorSpawnNode>();

	public static VisitorSpawnController Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public void RegisterSpawnNode(VisitorSpawnNode node)
	{
		_nodes.Add(node);
	}

	/// <summary>The slots of the visitors standing on the nodes.</summary>
	public List<VisitorSlotModel> GetAllSpawnedVisitors()
	{
		return _nodes.Where(n => n.IsOccupied && n.Visitor != null).Select(n => n.Visitor.Model).ToList();
	}

	/// <summary>Removes every visitor from the board.</summary>
	public void CleanUp()
	{
		foreach (VisitorSpawnNode node in _nodes)
		{
			node.RemoveVisitor();
		}
	}
}
