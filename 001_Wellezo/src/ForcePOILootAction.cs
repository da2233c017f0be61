/*
 * Adds a chosen loot item to loot results. Start hooks a handler onto
 * LootTableManager.OnModifyResults and completes immediately, so the handler acts on later loot
 * rolls rather than on this action's lifetime.
 */
using UnityEngine;
using System.Collections.Generic;

[PreserveAttribute(AllMembers = true)]
public class ForcePOILootAction : SVProtoActionController
{
    public string poiName;
    public string heroName;
    public string lootItemName;
    public string activeQuestName;

    public ForcePOILootAction(SVProtoAction data) : base(data)
    {
        poiName = data.param1;
        heroName = data.param2;
        lootItemName = data.param3;
        activeQuestName = data.param4;
    }

    public override void Start()
    {
        LootTableManager.OnModifyResults += this.updateLootResults;
        _isComplete = true;
    }

    /// <summary>
    /// Sets the item's count to 1 only while the named quest has started, the hero has explored the
    /// POI, and the results lack the item, so an existing count is never overwritten.
    /// </summary>
    private void updateLootResults(ref Dictionary<string, int> results)
    {
        if(SVQuestManager.isQuestStarted(activeQuestName) 
            && RuinBehavior.IsPOIExploredByHero(poiName, heroName) 
            && !results.ContainsKey(lootItemName))
        {
            results[lootItemName] = 1;
        }
    }
}
