/*
 * Boost modifier that shortens crafting wait times for chosen items within a player-level window.
 * ActivateModifier copies the parent boost's target level into targetLevel and DeactivateModifier
 * clears it. ApplyModifier checks that level against levelStart and levelEnd before touching the
 * value. It then cuts the time by a percentage or caps it at a fixed number of seconds.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

[ProtoContract]
[ProtoDerivedFromData(790, typeof(ProtoBoostModifier))]
public class BoostModCraftingFrenzy : ProtoBoostModifier
{

    [ProtoMemberAttribute(8, IsRequired = false)]
    public string itemId;

    [ProtoMemberAttribute(9, IsRequired = false)]
    public int levelStart = 0;

    [ProtoMemberAttribute(10, IsRequired = false)]
    public int levelEnd = 0;

    [ProtoMemberAttribute(11, IsRequired = false)]
    public string waitTimeType;

    /// <summary>
    /// Not a serialized member. It holds the level copied in by ActivateModifier and is 0 while
    /// inactive, which fails the level check whenever levelStart is positive.
    /// </summary>
    public int targetLevel = 0;


    public BoostModCraftingFrenzy()
    {
        this.type = BoostModifierType.CraftingFrenzy;
    }

    /// <summary>
    /// A bound of 0 or less means no limit on that side. Example: levelStart 5 and levelEnd 10
    /// accept levels 5 to 10 and reject 4 and 11.
    /// </summary>
    public bool IsAvailableForLevel(int level)
    {
        if (levelStart > 0 && levelStart > level)
            return false;

        if (levelEnd > 0 && levelEnd < level)
            return false;

        return true;
    }

    public override void ActivateModifier(Boost parentBoost = null)
    {
        targetLevel = parentBoost.targetLevel;
    }

    public override void DeactivateModifier(Boost parentBoost = null)
    {
        targetLevel = 0;
    }

    public override int ApplyModifier(int valueToBoost, double facNow, params object[] parameters)
    {
        if (parameters.Length < 1 || !(parameters[0] is string))
            return valueToBoost;

        var isAvailableForLevel = IsAvailableForLevel(targetLevel);
        if (!isAvailableForLevel)
        {
            return valueToBoost;
        }

        string itemformule = parameters[0] as string;
        string[] valuesId;

        // In multiply mode itemId names a location or location group whose items are resolved
        // through ItemManager. In any other mode it is a comma-separated list of item ids.
        if (waitTimeType == "multiply")
        {
            List<string> items = ItemManager.Instance.GetItemsByLocationOrLocationGroup(itemId);
            valuesId = items.ToArray();
        }
        else
        {
            valuesId = itemId.Split(',');

        }

        // don't apply if we don't have an Item Manager
        ItemManager iManager = ItemManager.Instance;
        if (iManager == null)
        {
            return valueToBoost;
        }
        
        var item = iManager.GetItem(itemformule);
        if (item == null || item.purchaseCosts == null) {
            return valueToBoost;
        }

        string itemName = item.GetItemName();
        float itemDefaultTimeSeconds = item.timeMinutes() * 60.0f;
        int itemDefaultTimeSecondsInt = (int)itemDefaultTimeSeconds;

        if (System.Array.IndexOf(valuesId, itemformule) >= 0)
        {
            switch (waitTimeType)
            {
                case "multiply":

                    // Target time after the percentage cut: a default of 10 minutes is 600 s, and
                    // with amount 25 this gives round(600*75/100) = 450.
                    int newBuildSeconds = Mathf.RoundToInt((itemDefaultTimeSecondsInt * (100 - amount)) / 100.0f);

                    int facNowSeconds = (int)facNow;
                    int facNowSecondsTime = Mathf.RoundToInt((float)itemDefaultTimeSecondsInt * (1.0f / (float)facNowSeconds));

                    // A value already at or below the target is left alone, except the exact value
                    // 180 when facNow is above 1. A larger value is cut by the same percentage, so
                    // 600 becomes 450.
                    if (valueToBoost <= newBuildSeconds)
                    {
                        if ((float)facNow > 1.00001f)
                        {
                            if (valueToBoost == 180)
                            {
                                valueToBoost = Mathf.RoundToInt((valueToBoost * (100 - amount)) / 100.0f);
                            }
                        }
                    }
                    else
                    {
                        valueToBoost = Mathf.RoundToInt((valueToBoost * (100 - amount)) / 100.0f);
                    }
                    break;

                // Static mode caps the time at amount seconds. Any other waitTimeType leaves the
                // value unchanged.
                case "static":
                    if (valueToBoost > amount)
                        valueToBoost = amount;
                    break;
            }
        }

        return valueToBoost;

    }

    public override void InitializeFromConfig(Dictionary<string, object> config)
    {
        base.InitializeFromConfig(config);
        this.itemId = config.GetOrDefault("itemId", (string)null);
        this.levelStart = config.GetOrDefault("levelStart", 0);
        this.levelEnd = config.GetOrDefault("levelEnd", 0);
        // waitTimeType falls back to multiply when the config has no entry for it.
        this.waitTimeType = config.GetOrDefault("waitTimeType", "multiply");
    }
}
