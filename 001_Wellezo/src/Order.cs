using System.Collections.Generic;

/// <summary>
/// One order on an order board: the items it asks for, the rewards it pays, and for a timed
/// order, the time it must be delivered by; a timed order's half-price boost lasts
/// boost50Duration seconds.
/// </summary>
public class Order
{
	public bool IsTimedOrder;

	public int boost50Duration;

	/// <summary>What the order asks for, an item and an amount each.</summary>
	public List<OrderTask> Tasks = new List<OrderTask>();

	/// <summary>What delivering the order pays, by item.</summary>
	public Dictionary<string, int> Rewards = new Dictionary<string, int>();

	/// <summary>A timed order's seconds to be delivered in, and the time that ends on the server's clock.</summary>
	public int RushedTimeSeconds;
	public long RushTimestamp;
}
