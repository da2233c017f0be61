/*
 * Defines a deck-of-cards loot table, an IProtoLootTable. Each card has an item, a chance, an
 * amount, a filter expression and a chance group, and the deck adds its size, icon, prefab, a
 * deterministic flag, a shuffle-prune expression and a custom roll value.
 */
using System.Collections.Concurrent;
using ProtoBuf;


[ProtoContract]
public class ProtoRandomCard
{
	[ProtoMember(1, IsRequired = false)]
	public string item;

	[ProtoMember(2, IsRequired = false)]
	public float chance;

	[ProtoMember(3, IsRequired = false)]
	public int amount;

	[ProtoMember(4, IsRequired = false)]
	public ProtoExpression filterExpression;

	[ProtoMember(5, IsRequired = false)]
	public string chanceGroup;
}

[ProtoContract]
[ProtoDerivedFromData(230, typeof(ProtoData))]
public class ProtoDeckOfCards : ProtoData, IProtoLootTable
{
	/// <summary>
	/// Starts cards as an empty array, so an instance built here never begins with a null card
	/// list.
	/// </summary>
	public ProtoDeckOfCards()
	{
		cards = new ProtoRandomCard[0];
	}

	[ProtoMember(2, IsRequired = false)]
	public ProtoRandomCard[] cards;

	[ProtoMember(3, IsRequired = false)]
	public int deckSize;

	[ProtoMember(4, IsRequired = false)]
	[IconReferenceValidator]
	public string icon { get; set; }

	[ProtoMember(5, IsRequired = false)]
	[ResourcePathValidator()]
	public string prefab { get; set; }

	[ProtoMember(6, IsRequired = false)]
	public bool isDeterministic { get; set; }

	[ProtoMember(7, IsRequired = false)]
	public ProtoExpression shufflePruneExpression { get; set; }

	[ProtoMember(8, IsRequired = false)]
	public int customRoll;
}
