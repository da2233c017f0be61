/*
 * Boost modifier that adjusts a reward bundle of item ids and counts, given either as a
 * Dictionary<string,int> or as a KeyValuePair<string,int> array. ApplyModifier first filters on
 * the source id in the first parameter and on an optional setting or tuning expression. It then
 * adds to or scales the count for itemId. The added amount is the configured amount, or the count
 * under amountFromItemId in the same bundle, times multiplier.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract]
[ProtoDerivedFromData(791, typeof(ProtoBoostModifier))]
public class BoostModDoobers : ProtoBoostModifier
{
    public enum OPERATION
    {
        ADD,
        MULTIPLY
    }
    [ProtoMemberAttribute(8, IsRequired = false)]
    public string[] sourceIds;

    [ProtoMemberAttribute(9, IsRequired = false)]
    public string itemId;

    [ProtoMemberAttribute(10, IsRequired = false)]
    public OPERATION operation;

    [ProtoMemberAttribute(11, IsRequired = false)]
    public string amountFromItemId;
    
    [ProtoMemberAttribute(12, IsRequired = false)]
    public string filterExpression;

    [ProtoMemberAttribute(13, IsRequired = false)]
    public float multiplier = 1;

    public BoostModDoobers()
    {
        this.type = BoostModifierType.Doobers;
    }

    public override System.Object ApplyModifier(System.Object valueToBoost, params System.Object[] parameters)
    {
        if (parameters.Length < 1 || !(parameters[0] is string))
            return valueToBoost;

        // A null or empty sourceIds list accepts every source. Otherwise the first parameter must
        // equal one entry exactly.
        if (null != this.sourceIds && this.sourceIds.Length > 0)
        {
            string sourceId = parameters[0] as string;

            if (System.Array.IndexOf(this.sourceIds, sourceId) < 0)
                return valueToBoost;
        }

        // filterExpression is looked up as a setting first and, if there is none, as a
        // ProtoTuning. A false result blocks the boost, and EvaluateOrDefault falls back to true.
        // When neither record exists, the boost applies.
        if (!String.IsNullOrEmpty(filterExpression))
        {
            var setting = SVProtoDatabase.GetSetting(filterExpression);
            if (setting != null)
            {
                if(!setting.expressionValue.EvaluateOrDefault(true))
                    return valueToBoost;
            }
            else
            {
                var tuning = SVProtoDatabase.GetDataByTypeAndId<ProtoTuning>(filterExpression);
                if(tuning != null && !tuning.expressionValue.EvaluateOrDefault(true))
                    return valueToBoost;
            }
        }

        // The dictionary is changed in place and the same reference is returned.
        var dictionary = valueToBoost as Dictionary<string, int>;
        if (dictionary != null)
        {
            var modAmount = amount;
            if (!String.IsNullOrEmpty(amountFromItemId))
            {
                // On a miss, TryGetValue sets modAmount to 0, so an absent amountFromItemId entry
                // adds nothing instead of falling back to amount.
                dictionary.TryGetValue(amountFromItemId, out modAmount);
            }
            switch (operation)
            {
                case OPERATION.ADD:
                    int val = 0;
                    dictionary.TryGetValue(this.itemId, out val);
                    // Example: amount 10, multiplier 1.5 and an existing count of 4 give 4 + 15 =
                    // 19, with the product truncated toward zero. The entry is created even when
                    // the addition is 0.
                    val += (int) (modAmount * multiplier);
                    dictionary[this.itemId] = val;
                    break;
                case OPERATION.MULTIPLY:
                    val = 0;
                    dictionary.TryGetValue(this.itemId, out val);
                    // MULTIPLY ignores amount and scales only counts above zero, so a missing item
                    // is never created.
                    if (val > 0)
                    {
                        val = (int) (val*multiplier);
                        dictionary[this.itemId] = val;
                    }
                    break;
            }
            return valueToBoost;
        }

        var pairs = valueToBoost as KeyValuePair<string, int>[];
        if (pairs == null)
        {
            SVDebugLog.SplunkLogError("BoostModDoobers.ApplyModifier valueToBoost="+valueToBoost+" params="+parameters+" not Dictionary<string,int> OR KeyValuePair<string, int>[] ");
            return valueToBoost;
        }
        // Every pair keyed amountFromItemId is summed, so duplicate keys add up. With no such
        // pair, the amount is 0.
        var modValAmount = amount;
        if (!String.IsNullOrEmpty(amountFromItemId))
        {
            modValAmount = 0;
            for (int i = 0; i < pairs.Length; i++)
            {
                if (pairs[i].Key == amountFromItemId)
                {
                    modValAmount += pairs[i].Value;
                }
            }
        }
        switch (operation)
        {
            case OPERATION.ADD:
                bool updated = false;
                // Only the first pair with itemId is updated.
                for (int i = 0; i < pairs.Length; i++)
                {
                    if (pairs[i].Key == this.itemId)
                    {
                        pairs[i] = new KeyValuePair<string, int>(this.itemId, pairs[i].Value + (int)(modValAmount * multiplier));
                        updated = true;
                        break;
                    }
                }
                // With no matching pair, a positive amount grows the array by one. Array.Resize
                // allocates a new array, so callers must use the returned value and not their
                // original reference.
                if (!updated && modValAmount > 0)
                {
                    Array.Resize(ref pairs, pairs.Length+1);
                    pairs[pairs.Length-1] = new KeyValuePair<string, int>(this.itemId, (int)(modValAmount * multiplier));
                    valueToBoost = pairs;
                }
                break;
            case OPERATION.MULTIPLY:
                // Unlike the dictionary form, every pair keyed itemId is scaled, including counts
                // of zero or below.
                for (int i = 0; i < pairs.Length; i++)
                {
                    if (pairs[i].Key == this.itemId)
                    {
                        pairs[i] = new KeyValuePair<string, int>(this.itemId, (int)(pairs[i].Value * multiplier));
                    }
                }
                break;
        }
        return valueToBoost;
    }

    public override void InitializeFromConfig(Dictionary<string, object> config)
    {
        base.InitializeFromConfig(config);
        // When sourceIds is absent from the config, the list stays null and applies to every source.
        string sourceIdsStr = config.GetOrDefault("sourceIds", (string)null);
        this.sourceIds = sourceIdsStr != null ? sourceIdsStr.Split(',') : null;
        this.itemId = config.GetOrDefault("itemId", (string)null);
        string operationStr = config.GetOrDefault("operation", "ADD");
        // Enum.Parse here is case-sensitive and throws on any name other than ADD or MULTIPLY.
        this.operation = (OPERATION)Enum.Parse(typeof(OPERATION), operationStr);
        this.amountFromItemId = config.GetOrDefault("amountFromItemId", (string)null);
        this.filterExpression = config.GetOrDefault("filterExpression", (string)null);
        this.multiplier = config.GetOrDefault("multiplier", 1f);
    }
}
