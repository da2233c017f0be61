using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One slot of an order board: the order in it, and the time its skip ends when the player
/// trashed it (the server's clock; 0 when not skipped).
/// </summary>
public class OrderSlot
{
	public int Index;
	public Order CurrentOrder;
	public long SkippedUntil { get { return CurrentOrder.SkippedUntil; } set { CurrentOrder.SkippedUntil = value; } }

	/// <summary>The items the order asks for.</summary>
	public IEnumerable<string> PresentItems
	{
		get { return CurrentOrder.Tasks.Select(t => t.ItemId); }
	}
}
