/*
 * Collects the keys of land expansions on sale into one shared set. Each sale type is a strategy
 * implementing OnSale. AddSaleType builds the strategy, asks it for its keys and merges them into
 * the set, so several calls accumulate a union until Clear empties it. Every strategy reads the
 * expansion protos through ExpansionSale, whose constructor reloads the static table each time a
 * strategy is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wellezo.Core.Util;

public class LandExpansionSale {
    private static readonly LandExpansionSale instance = new LandExpansionSale();

    private HashSet<string> _landsOnSale = new HashSet<string>();

    public HashSet<string> LandsOnSale {
        get { return _landsOnSale; }
    }

    // Explicit static constructor to tell C# compiler
    // not to mark type as beforefieldinit
    static LandExpansionSale() {
    }

    private LandExpansionSale() {
    }

    public static LandExpansionSale Instance {
        get { return instance; }
    }

    public enum SaleTypes {
        Neighbour,
        LowestTen,
        AllOnSale
    }

    /// <summary>
    /// Adding the same type twice changes nothing, because the set ignores duplicate keys.
    /// </summary>
    public void AddSaleType(SaleTypes type) {
        switch (type) {
            case SaleTypes.Neighbour:
                OnSale neighbourSale = new NeighbourSale();
                _landsOnSale.UnionWith(neighbourSale.GetOnSale());
                break;
            case SaleTypes.LowestTen:
                OnSale lowestTenSale = new LowestTenSale();
                _landsOnSale.UnionWith(lowestTenSale.GetOnSale());
                break;
            case SaleTypes.AllOnSale:
                OnSale allLandsOnSale = new AllLandsOnSale();
                _landsOnSale.UnionWith(allLandsOnSale.GetOnSale());
                break;
            default:
                throw new ArgumentException("LandExpansionSaleType does not matches any type", "type");
        }
    }

    public void Clear() {
        _landsOnSale.Clear();
    }
}

/// <summary>
/// Offers each expansion the manager says can be expanded now. It skips those for which Poi is true
/// and those whose debris prefab is missing or the empty marker.
/// </summary>
internal class NeighbourSale : ExpansionSale, OnSale {
    public HashSet<string> GetOnSale() {
        HashSet<string> result = new HashSet<string>();
        foreach (KeyValuePair<string, object> valuePair in _expansionData) {
            string key = valuePair.Key;
            ProtoLandExpansion exp = valuePair.Value as ProtoLandExpansion;

            if (!LandExpansionManager.Instance.CanExpand(exp) || Poi(exp) || DebrisPrefabEmpty(exp)) {
                continue;
            }
            result.Add(key);
        }
        return result;
    }
}

internal class LowestTenSale : ExpansionSale, OnSale {
    private static int N = 10;

    public HashSet<string> GetOnSale() {
        HashSet<string> result = new HashSet<string>();

        Dictionary<string, int> expansionCosts = new Dictionary<string, int>();
        foreach (KeyValuePair<string, object> valuePair in _expansionData) {
            string key = valuePair.Key;
            ProtoLandExpansion exp = valuePair.Value as ProtoLandExpansion;

            // Skips expansions that are already bought or hard locked, that are Poi, that have no
            // debris, or that are caught by CapsMet.
            if (LandExpansionManager.Instance.IsPurchased(exp.id) ||
                LandExpansionManager.Instance.IsHardLocked(exp) ||
                Poi(exp) || DebrisPrefabEmpty(exp) || CapsMet(exp)) {
                continue;
            }

            // Cost is the remaining currency needed for the expansion's cost requirements, as
            // computed by InventoryHelper.
            int cost = InventoryHelper.GetRemainingItemsCost(exp.GetCostRequirements(),
                InventoryHelper.Currency, 0);

            expansionCosts.Add(key, cost);
        }

        // Sorts the entries by ascending cost and keeps the first N keys enumerated. For example,
        // with costs A=50, B=10, C=30 and N of 2, the result is B and C. If there are fewer than N
        // candidates, all of them are kept.
        expansionCosts = expansionCosts.OrderBy(x => x.Value)
            .ToDictionary(x => x.Key, x => x.Value);
        int n = N;
        foreach (KeyValuePair<string, int> entry in expansionCosts) {
            if (n == 0) {
                break;
            }
            string key = entry.Key;
            result.Add(key);
            n--;
        }
        return result;
    }
}


internal class AllLandsOnSale : ExpansionSale, OnSale {
    private static int N = 10;

    public HashSet<string> GetOnSale() {
        HashSet<string> result = new HashSet<string>();

        foreach (KeyValuePair<string, object> valuePair in _expansionData) {
            ProtoLandExpansion exp = valuePair.Value as ProtoLandExpansion;

            // Uses the proto's id rather than the dictionary key, unlike the other strategies.
            result.Add(exp.id);
        }
        return result;
    }
}


public abstract class ExpansionSale {
    /// <summary>
    /// Static, so it is shared by every strategy and replaced whenever any of them is constructed.
    /// </summary>
    protected static SODictionary<ProtoLandExpansion> _expansionData = null;

    protected ExpansionSale() {
        _expansionData = SVProtoDatabase.GetSODictionaryByType<ProtoLandExpansion>(true);
    }

    protected bool Poi(ProtoLandExpansion exp) {
        // True when the plot contents are set and do not mention Workshop. Empty contents, or
        // contents naming a workshop, count as not Poi.
        return !(string.IsNullOrEmpty(exp.dc_plotContains) || exp.dc_plotContains.Contains("Workshop"));
    }

    protected bool Poi(int x, int y) {
        ProtoLandExpansion exp = _expansionData[LandExpansionManager.BuildKey(x, y)];
        return Poi(exp);
    }

    protected bool DebrisPrefabEmpty(ProtoLandExpansion exp) {
        return string.IsNullOrEmpty(exp.debrisPrefab) || exp.debrisPrefab.Contains("expansion_empty");
    }

    protected bool CapsMet(ProtoLandExpansion exp) {
        int level = SVLevelManager.Instance.Level;
        // True when the first cost requirement has a value of 1 or the expansion unlocks above the
        // player's current level. The requirement list must have at least one entry.
        return exp.GetCostRequirements()[0].Value == 1 || exp.unlockLevel > level;
    }
}
