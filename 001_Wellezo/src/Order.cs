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

	/// <summary>What delivering the order pays, by item, with the boosts active when it came; and without them.</summary>
	public Dictionary<string, int> Rewards = new Dictionary<string, int>();
	public Dictionary<string, int> UnboostedRewards = new Dictionary<string, int>();

	/// <summary>The time the trashed order's skip ends on the server's clock, 0 when not skipped.</summary>
	public long SkippedUntil;

	/// <summary>A timed order's seconds to be delivered in, and the time that ends on the server's clock.</summary>
	public int RushedTimeSeconds;
	public long RushTimestamp;

	public int CoinAmt { get { return Amount(Rewards, "coins"); } }
	public int UnboostedCoinAmt { get { return Amount(UnboostedRewards, "coins"); } }
	public int XpAmt { get { return Amount(Rewards, "xp"); } }
	public int UnboostedXpAmt { get { return Amount(UnboostedRewards, "xp"); } }
	public int SpecialAmt { get { return Amount(Rewards, "shells"); } }
	public int UnboostedSpecialAmt { get { return Amount(UnboostedRewards, "shells"); } }
	public int LavaRockReward { get { return Amount(Rewards, "lava_rock"); } }
	public bool HasLavaRockReward { get { return LavaRockReward > 0; } }
	public bool HasSpecialReward { get { return SpecialAmt > 0; } }

	public bool IsInSkipCooldown { get { return SkippedUntil > NetStatus.GetServerAuthoritativeTime("orderboard"); } }

	/// <summary>A timed order whose delivery time still runs.</summary>
	public bool IsRushed { get { return IsTimedOrder && RushTimestamp > NetStatus.GetServerAuthoritativeTime("orderboard"); } }

	private static int Amount(Dictionary<string, int> rewards, string itemId)
	{
		int amount;
		rewards.TryGetValue(itemId, out amount);
		return amount;
	}
}
