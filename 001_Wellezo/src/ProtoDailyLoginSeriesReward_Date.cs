/*
 * Daily login reward for one day of a series. Only the first four members are serialized; series,
 * state, activeBoost, multiplier and rewardCount are runtime values that Refresh fills from the
 * bonus and loot table managers.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
[ProtoDerivedFromData(289, typeof(ProtoData))]
public class ProtoDailyLoginSeriesReward_Date : ProtoData
{
	public enum State
	{
		Lapsed,
		Active,
		Ready,
		Collected
	}

	[ProtoMember(2, IsRequired = true)]
	public int day;
	
	[ProtoMember(3, IsRequired = true)]
	[ProtoIdReferenceValidator(typeof(ProtoDailyLoginSeriesReward_Series), true)]
	public string seriesId;
	
	[ProtoMember(4, IsRequired = false)]
	public string rewardId;
	
	[ProtoMember(5, IsRequired = false)]
	public int baseRewardCount;

	public DailyLoginBonus_Series series;

	public State state;
	
	public Boost activeBoost;

	public int multiplier;

	public int rewardCount;

	
	/// <summary>
	/// For an inventory item reward the count is baseRewardCount times the day multiplier (5 × 2 =
	/// 10). Otherwise a single peeked loot reward gives its Quantity times the multiplier, and zero
	/// or several rewards give baseRewardCount unscaled.
	/// </summary>
	public void Refresh()
	{
		series = DailyLoginBonusManager.Instance.GetSeries(seriesId);
		
		multiplier = DailyLoginBonusManager.Instance.GetMultiplierForDay(day);

		List<BaseReward> rewards = LootTableManager.Instance.PeekRewards(rewardId, null);
		if (SVProtoDatabase.GetDataByID(rewardId) is ProtoInventoryItem) {
			// Always use baseRewardCount for item rewards.
			rewardCount = baseRewardCount * multiplier;
		} else if(rewards.Count == 1) {
			rewardCount = rewards [0].Quantity * multiplier;
		} else {
			rewardCount = baseRewardCount;
		}
		
		this.UpdateState();
	}
	
	public bool IsInTimeRange()
	{
		return true;
	}

	public void UpdateState()
	{
	}
}
