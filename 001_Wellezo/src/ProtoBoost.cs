using System.Linq;
using ProtoBuf;

/// <summary>
/// A timed boost: how long it lasts, its modifiers, what it costs (in currency, or a consumable
/// item the player holds), the effects it shows and the group it belongs to (an event's id).
/// A negative duration on a consumable boost lasts as long as the item.
/// </summary>
[ProtoContract]
[ProtoDerivedFromData(242, typeof(ProtoData))]
public class ProtoBoost : ProtoData
{
	[ProtoMember(2, IsRequired = false)]
	public int duration;

	[ProtoMember(3, IsRequired = false)]
	public string consumableItemId;

	[ProtoMember(4, IsRequired = false)]
	public int consumableAmount = 1;

	[ProtoMember(5, IsRequired = false)]
	public ProtoBoostModifier[] mods;

	/// <summary>Effect prefabs to spawn while active, separated by commas or semicolons.</summary>
	[ProtoMember(6, IsRequired = false)]
	public string prefabs = string.Empty;

	[ProtoMember(7, IsRequired = false)]
	public string groupId;

	[ProtoMember(8, IsRequired = false)]
	public string currency;

	[ProtoMember(9, IsRequired = false)]
	public ProtoExpression price;

	[ProtoMember(10, IsRequired = false)]
	public string icon;

	[ProtoMember(11, IsRequired = false)]
	public string typeID;

	/// <summary>The price in currency; 0 when it has none.</summary>
	public int GetPrice()
	{
		return price.EvaluateOrDefault(0);
	}

	/// <summary>True when one of its modifiers is of the type and applies with the parameters.</summary>
	public bool HasModifierOfType(BoostModifierType type, params object[] parameters)
	{
		return mods != null && mods.Any(mod => mod.type == type && mod.DoesApply(null, parameters));
	}
}
