/*
 * A daily bonus wheel reward that implements IReward. ItemId passes itemId through. Quantity
 * prefers amountExpression over the fixed amount and never goes below 1, and GetDropRate picks a
 * rate by stage from dropRates.
 */
using System;
using ProtoBuf;


/// <summary>
/// Implements a Social Daily Bonus reward (a particular wheel element).
/// </summary>
[ProtoContract]
[ProtoDerivedFromData(221, typeof(ProtoData))]
public class ProtoSocialDailyBonusReward : ProtoData, IReward
{
	[ProtoMember(2, IsRequired = false)]
	public string itemId { get; set; }

	[ProtoMember(3, IsRequired = false)]
	public int amount { get; set; }

	[ProtoMember(4, IsRequired = false)]
	public ProtoExpression filterExpression { get; set; }



	[ProtoMember(5, IsRequired = false)]
	public SocialDailyBonusRewardType category { get; set; }



	[ProtoMember(6, IsRequired = false)]
	public int spinLevel { get; set; }

	[ProtoMember(7, IsRequired = false)]
	public float[] dropRates { get; set; }

	[ProtoMember(12, IsRequired = false)]
	public int maxLevel { get; set; }

	
	
	[ProtoMember(13, IsRequired = false)]
	public ProtoExpression amountExpression { get; set; }



	public string ItemId { get { return itemId; } }
	/// <summary>
	/// With an expression, Quantity evaluates it with 1 as the fallback; otherwise it uses amount.
	/// The result is then raised to at least 1, so amounts of 0 or -5 both give 1, while 3 stays 3.
	/// </summary>
	public int Quantity { get { int quantity = amountExpression != null ? amountExpression.EvaluateOrDefault(1) : amount; return Math.Max(1, quantity); } }

	/// <summary>
	/// With dropRates [0.5, 0.2], stage 1 gives 0.2 and stage 2 gives 0. A negative stage, or a
	/// null dropRates, throws instead of returning 0.
	/// </summary>
	public float GetDropRate(int stage)
	{
		return stage < dropRates.Length ? dropRates[stage] : 0;
	}
}
