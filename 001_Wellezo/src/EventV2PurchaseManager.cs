using System.Linq;

/// <summary>
/// Buys what events offer. A boost is activated with its consumables when the player holds
/// enough of them, for free when it costs nothing, else for its price in the currency its data
/// names.
/// </summary>
public static class EventV2PurchaseManager
{
	/// <summary>True when the boost was paid for and activated; false when the player can't pay.</summary>
	public static bool PurchaseBoost(ProtoBoost protoBoost)
	{
		if (BoostManager.HasEnoughConsumablesToActivate(protoBoost))
		{
			InventoryHelper.Currency.Remove(protoBoost.consumableItemId, BoostManager.GetConsumableAmount(protoBoost), "boost");
		}
		else if (!BoostManager.CanUseForFree(protoBoost))
		{
			return InventoryHelper.BuyItemFlow(protoBoost.id, 1, protoBoost.currency, protoBoost.GetPrice(), InventoryHelper.Currency, () => Activate(protoBoost), "boost", true);
		}
		Activate(protoBoost);
		return true;
	}

	private static void Activate(ProtoBoost protoBoost)
	{
		BoostManager.ActivateBoost(protoBoost.id, NetStatus.GetServerAuthoritativeTime("boosts"));
	}

	/// <summary>How much the boost raises event points by: the sum of its event-point modifiers' amounts.</summary>
	public static int GetAmountOfProtoBoost(ProtoBoost protoBoost)
	{
		return protoBoost == null || protoBoost.mods == null ? 0 : protoBoost.mods.Where(mod => mod.type == BoostModifierType.EventPoints).Sum(mod => mod.amount);
	}
}
