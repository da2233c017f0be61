/*
 * Boost modifier that gives a random chance of turning a result below 1 into 1. This happens when
 * a string parameter names an item in the comma-separated itemId list. itemId has no ProtoMember
 * tag and is set only from config.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract]
[ProtoDerivedFromData(789, typeof(ProtoBoostModifier))]
public class BoostModInstantFinish : ProtoBoostModifier
{
    public string itemId;

    public BoostModInstantFinish()
    {
        this.type = BoostModifierType.InstantFinish;
    }

    /// <summary>
    /// Non-string and empty parameters are skipped, and the first match returns true.
    /// </summary>
    public override bool DoesApply(object valueToBoost, params object[] parameters)
    {
        foreach (var p in parameters)
        {
            string itemformule = p as string;

            string[] valuesId = itemId.Split(',');
            if (!string.IsNullOrEmpty(itemformule) && System.Array.IndexOf(valuesId, itemformule) >= 0)
            {
                return true;
            }
        }
        return false;
    }

    public override int ApplyModifier(int valueToBoost, params object[] parameters)
    {
        if (valueToBoost < 1 && DoesApply(valueToBoost, parameters))
        {
            // Integer Random.Range excludes 100 and yields 0 to 99, so the chance of 1 is
            // (amount+1)/100. Amount 30 gives 31%, and 99 or more always succeeds.
            int randomNumber = UnityEngine.Random.Range(0, 100);

            return randomNumber <= amount ? 1 : 0;
        }
        // Values of 1 or more, and items not in the list, pass through unchanged.
        return valueToBoost;
    }

    public override void InitializeFromConfig(Dictionary<string, object> config)
    {
        base.InitializeFromConfig(config);
        this.itemId = System.Collections.Generic.WellezoUtil.GetOrDefault(config, "itemId", (string)null);
    }
}
