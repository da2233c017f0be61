/*
 * Presents one reward as an item icon and a localized count label, taking the item id and quantity
 * from the key-value pair passed to Initialize.
 */
using UnityEngine;
using System.Collections.Generic;
using Wellezo.Core.Util;
using Wellezo.Program;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class LandExpansionRewardCell : ViewModelBase {
	
    protected KeyValuePair<string, int> reward;
	
    public override void Initialize(ViewModelBase parent, params object[] models) {
        // Wrong or missing models return early without calling base.Initialize, which leaves
        // reward at its default value.
        if(models.Length < 1 || !(models[0] is KeyValuePair<string, int>) || models[0] == null) {
            return;
        }
        reward = (KeyValuePair<string,int>)models[0];
        base.Initialize(parent, models);
    }
    
    public string icon{
        get{ 
			IProtoItem itemData = SVProtoDatabase.GetDataByTypeAndId<IProtoItem>(reward.Key);
			// An unknown id is logged and yields a null icon rather than throwing.
			if (itemData == null) {
				string eventName = "LandExpansion_RewardCellViewModel.icon rewardKey="+reward.Key+ " NOT IProtoItem";
				SVDebugLog.SplunkLog(eventName, string.Empty, string.Empty,false);
				return null;
			}
			return itemData.icon; 
		}
    }
    public string count{
        get{
			string textKey = ZLoc.T2("App", "doober_positive", new object[] { "count", reward.Value, "thing", ZLoc.TK("Item", reward.Key+"_name", "", reward.Value) });
			return textKey; 
		}
    }
}
