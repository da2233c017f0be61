using System.Collections.Generic;
using System.Linq;

/// <summary>The order a cruise visitor asks for: the items its tasks want and what it rewards.</summary>
public class CruiseShipImplicitOrder
{
	public List<OrderTask> Tasks = new List<OrderTask>();
	public List<ItemReward> Rewards = new List<ItemReward>();

	/// <summary>The items the tasks take from the inventory, by item id.</summary>
	public Dictionary<string, int> GetTaskCostDictionary()
	{
		return Tasks.GroupBy(t => t.ItemId).ToDictionary(g => g.Key, g => g.Sum(t => t.Amount));
	}
}
