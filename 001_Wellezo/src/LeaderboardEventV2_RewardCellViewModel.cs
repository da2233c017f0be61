/*
 * Turns one reward, given as an item id and a count, into display data for a leaderboard reward
 * cell: an icon looked up in the proto database and a localized "count plus item name"
 * description. Initialize must receive that pair as its first model; otherwise it returns early,
 * the reward stays at its default, and base initialization is skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class LeaderboardEventV2_RewardCellViewModel : ViewModelBase
{
	protected KeyValuePair<string, int> reward;
	
	public LeaderboardEventV2_RewardCellViewModel()
	{}
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if (models.Length <1 || !(models[0] is KeyValuePair<string, int>) || models[0] == null)
		{
			return;
		}
		reward = (KeyValuePair<string, int>)models[0];
		base.Initialize(parent, models);
	}
	
	public string icon
	{
		get
		{
			// When the id does not resolve to an IProtoItem, a sampled log line naming the key is
			// sent and the icon is null.
			IProtoItem itemData = SVProtoDatabase.GetDataByTypeAndId<IProtoItem>(reward.Key);
			if (itemData == null)
			{
				string logMsg = "LeaderboardEventV2_RewardCellViewModel.icon rewardKey=" + reward.Key + " NOT IProtoItem";
				SVDebugLog.SplunkLog(logMsg, string.Empty, string.Empty, false, SVDebugLog.SplunkSampleId.Default);
				return null;
			}
			return itemData.icon;
		}
	}
	
	
	public string rewardDescription
	{
		get
		{
			ItemReward item = new ItemReward(reward.Key, reward.Value, 0); 
			return ZLoc.T2("App", "ObjectWithCount", new object[]{
				"count", item.Quantity,
				"thing", HeroItemExtensions.GetItemNameToken(item.ProtoItem as ProtoData, item.Quantity)
			});
		}
	}
}
