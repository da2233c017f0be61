using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// One modifier of a boost: what kind of value it changes (type) and by how much (amount). Each
/// kind is a subclass that overrides the ApplyModifier overload for the values it changes; the
/// base leaves every value as it is.
/// </summary>
[ProtoContract]
public class ProtoBoostModifier
{
	/// <summary>
	/// The kinds of value a modifier changes.
	/// </summary>
	public enum Type
	{
		Cost,
		CraftingFrenzy,
		Doobers,
		EventPoints,
		GrowTime,
		HelpingHand_IntervalTime,
		InstantFinish,
		LootTable_DropAmount,
		LootTableGroup_DropMultiplier,
		LootTable_BonusHeroDropRate,
		SetExcluded,
		CoinsPercentIncrease
	}

	[ProtoMember(1, IsRequired = false)]
	public BoostModifierType type;

	[ProtoMember(2, IsRequired = false)]
	public int amount;

	/// <summary>Called when the boost is acquired, before it is activated.</summary>
	public virtual void AcquireModifier()
	{
	}

	public virtual void ActivateModifier(Boost parentBoost = null)
	{
	}

	public virtual void DeactivateModifier(Boost parentBoost = null)
	{
	}

	/// <summary>True when the modifier applies to the value with these parameters.</summary>
	public virtual bool DoesApply(object valueToBoost, params object[] parameters)
	{
		return true;
	}

	public virtual object ApplyModifier(object valueToBoost, params object[] parameters)
	{
		return valueToBoost;
	}

	public virtual int ApplyModifier(int valueToBoost, params object[] parameters)
	{
		return valueToBoost;
	}

	/// <summary>factorDiff is the speed factor the value was already cut by; by default it is not used.</summary>
	public virtual int ApplyModifier(int valueToBoost, double factorDiff, params object[] parameters)
	{
		return ApplyModifier(valueToBoost, parameters);
	}

	public virtual float ApplyModifier(float valueToBoost, params object[] parameters)
	{
		return valueToBoost;
	}

	public virtual string ApplyModifier(string valueToBoost, params object[] parameters)
	{
		return valueToBoost;
	}

	/// <summary>Reads the modifier from a boost template's parameters.</summary>
	public virtual void InitializeFromConfig(Dictionary<string, object> config)
	{
		amount = config.GetOrDefault("amount", 0);
	}
}
