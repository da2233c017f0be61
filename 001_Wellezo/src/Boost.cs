using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;
using System;

/// <summary>
/// Subject: Card Booster
/// </summary>
public class Boost
{
    private const string kLogGroup = "Boost";

    //Inits
    private ProtoBoost _data;

	private long _startTime;
    private long _endTime;
	private int _duration;
    private bool _isScheduled;
    private int _targetLevel = 0;

    private List<GameObject> _spawnedObjects = new List<GameObject>(0);
	
	public Boost() { }
	/// <summary>
	/// Restores a boost from save data. The duration is first derived from the proto, then replaced
	/// by saved values if present.
	/// </summary>
	public Boost(ProtoBoost protoBoost, Dictionary<string, System.Object> saveData) {
		_data = protoBoost;
		_duration = _data.duration;
		
		// A negative duration on a consumable boost is replaced by the item's lifetime. If no item
		// proto is found, it stays negative and the boost never expires (see IsActive).
		if( _duration < 0 && !String.IsNullOrEmpty(_data.consumableItemId) ) {
			ProtoInventoryItem protoData = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_data.consumableItemId);
			if(protoData != null) {
				int inventoryAmount = BoostManager.GetConsumableCount(_data);
				int requiredAmount = BoostManager.GetConsumableAmount(_data);
				
				// The "> 0" test keeps a required amount of 0 with an empty inventory from taking
				// the self-destruct lifetime.
				if(inventoryAmount >= requiredAmount && inventoryAmount > 0) {
					_duration = SelfDestructingItems.Instance.GetLifetime(_data.consumableItemId);
				}
				else {
					_duration = protoData.selfDestructSeconds;
				}
			}
		}
		
		// Saved values are loaded after the consumable lookup, so a saved duration replaces the
		// one computed above.
		if(saveData != null) {
			LoadSaveData(saveData);
		}

		// A zero end time means none was saved, so it is derived from start plus duration. With
		// start 0 and duration 600, the end is 600.
		if (_endTime == 0)
		{
	        _endTime = startTime + _duration;
		}
	}
	/// <summary>
	/// Creates a new boost starting at startTime. Scheduled boosts are not reported to the server.
	/// </summary>
	public Boost(ProtoBoost protoBoost, long startTime, bool isScheduled, int durationOverride = -1, int targetLevel = 0) {
		_data = protoBoost;
		_startTime = startTime;
		_duration = _data.duration;
		_targetLevel = targetLevel;

		if( _duration < 0 && !String.IsNullOrEmpty(_data.consumableItemId) ) {
			ProtoInventoryItem protoData = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_data.consumableItemId);
			if(protoData != null) {
				int inventoryAmount = BoostManager.GetConsumableCount(_data);
				int requiredAmount = BoostManager.GetConsumableAmount(_data);
				
				if(inventoryAmount >= requiredAmount && inventoryAmount > 0) {
					_duration = SelfDestructingItems.Instance.GetLifetime(_data.consumableItemId);
				}
                else {
					_duration = protoData.selfDestructSeconds;
				}
			}
		}

		// The default of -1 means no override. An override of 0 gives a boost that ends at its
		// start time.
		if (durationOverride >= 0) {
			_duration = durationOverride;
		}

		// _endTime is still 0 in this constructor, so this always runs.
		if (_endTime == 0) {
            _endTime = startTime + _duration;
		}

        _isScheduled = isScheduled;
	}

    /// <summary>
    /// Accessing boost's data.
    /// </summary>
    public ProtoBoost Data { get { return _data; } }

    /// <summary>
    /// Accessing ID of this boost.
    /// Redirected to Data.
    /// </summary>
    public string id { get { return _data.id; } }

    /// <summary>
    /// The starting time of this boost.
    /// Unix time - Seconds.
    /// </summary>
    public long startTime { get { return _startTime; } }

    /// <summary>
    /// Lets callers move the expiry without changing the stored duration.
    /// </summary>
    public long endTime { get { return _endTime; } set { _endTime = value; } }

    /// <summary>
    /// How long does this boost last.
    /// For how many seconds.
    /// </summary>
	public int duration { get { return _duration; } }

    /// <summary>
    /// Is this booster a scheduled boost?.
    /// We do not notify server if it is a scheduled boost,
    /// basically we treat it like it is shipped from the server
    /// with our client.
    /// </summary>
    public bool isScheduled { get {return _isScheduled;} }

    public int targetLevel {
        get { return _targetLevel; }
    }

    /// <summary>
    /// Acquires the boost.
    /// This checks for the lifetime of items, if there are items associated with this boost.
    /// </summary>
    public static void Acquire( ProtoBoost protoBoost )
    {
        if( protoBoost.mods != null ) {
            // Check if we have some Self-destructing items...
            // Reset the timer for them, save the XP for new self-destructing items, and etc..
            foreach( ProtoBoostModifier boostMod in protoBoost.mods ) {
                // Each modifier handles its own acquisition, such as resetting timers for
                // self-destructing items.
                boostMod.AcquireModifier();
            }
        }	
    }

    /// <summary>
    /// Activate Boost.
    /// Apply modifiers, if we have.
    /// Spawn VFX if this boost is configured for it.
    /// </summary>
    public void Activate()
    {
        if (_data != null)
        {
            List<string> prefabNames = GetPrefabNames(_data);
            foreach (string name in prefabNames)
            {
                GameObject prefab = SVAssetManager.Load<GameObject>(name);
                if (prefab != null)
                {
                    GameObject gameobject = UnityEngine.Object.Instantiate<GameObject>(prefab);
                    if (gameobject != null)
                    {
                        gameobject.transform.position = Vector3.zero;
                        // Kept so Deactivate can stop or destroy the effect later.
                        _spawnedObjects.Add(gameobject);
                    }
                }
            }
        }

        if (_data.mods != null) {
            foreach(ProtoBoostModifier mod in _data.mods) {
                mod.ActivateModifier(this);
            }
        }
    }

    /// <summary>
    /// Deactivate Boost.
    /// Remove modifiers, if we have.
    /// Deactivate VFX if we have spawned it from the boost.
    /// </summary>
    public void Deactivate()
    {
        foreach( GameObject go in _spawnedObjects )
        {
			// Objects with a BoostAnimationController are stopped rather than destroyed here.
			BoostAnimationController bac = go.GetComponentInChildren<BoostAnimationController>();
			if( bac != null ) {
				bac.Stop();
			}
			else {
                UnityEngine.Object.Destroy(go);
			}
        }

        // Cleared so a repeated Deactivate does not touch the same objects again.
        _spawnedObjects.Clear();

        if( _data.mods != null ) {
            foreach( ProtoBoostModifier mod in _data.mods ) {
                mod.DeactivateModifier(this);
            }
        }
    }

    #region Time related helpers

    /// <summary>
    /// Return the remaining duration of this boost in seconds.
    /// </summary>
    /// <returns></returns>
    public long GetRemainingDuration()
    {
        if (_data == null)
        {
            return 0;
        }

        // Clamped to 0 once past the end. With end 1600 and now 1500, this returns 100.
        long duration = _endTime - SVTime.CurrentUnix();

        if (duration < 0)
        {
            duration = 0;
        }

        return duration;
    }

    public long GetExpireTimestamp()
    {
        return _endTime;
    }

    /// <summary>
    /// Check if boost is active.
    /// </summary>
    /// <returns></returns>
	public bool IsActive() {
		// A negative duration marks an open-ended boost that is always active and never expires.
		if( _duration < 0 ) 
		{
			return true;
		}
		
        long now = SVTime.CurrentUnix();
        // The start is inclusive and the end exclusive. At now == endTime, IsActive and HasExpired
        // are both false.
        return (_startTime <= now && _endTime > now);
    }

    /// <summary>
    /// Is this boost expired?
    /// </summary>
    /// <returns></returns>
    public bool HasExpired()
    {
		if( _duration < 0 ) 
		{
			return false;
		}
		
        long now = SVTime.CurrentUnix();
        return (now > _endTime);
    }

    #endregion

    #region BlobSaveHelpers

    /// <summary>
    /// Get save data...
    /// </summary>
    /// <returns></returns>
    public BlobSaveDictionary GetSaveData()
    {
        // Keys must match those read in LoadSaveData.
        return new BlobSaveDictionary()
        {
            {"startTime", _startTime},
            {"duration", _duration},
            {"isScheduled", _isScheduled},
            {"endTime", _endTime},
            {"targetLevel", _targetLevel}
        };
    }

    /// <summary>
    /// Load data...
    /// </summary>
    /// <param name="data"></param>
    private void LoadSaveData(Dictionary<string, System.Object> data)
    {
        long emptyLong = 0;
        _startTime = data.GetOrDefault("startTime", emptyLong);
		_duration = data.GetOrDefault("duration", 0);
        _isScheduled = data.GetOrDefault("isScheduled", false);
        _endTime = data.GetOrDefault("endTime", emptyLong);
        _targetLevel = data.GetOrDefault("targetLevel", 0);

        // Corruption Patch...
        if(_duration > _startTime) {
            // Treats a saved duration larger than the start time as an end timestamp written into
            // the duration slot. For example, start 1000 and duration 1600 become end 1600 and
            // duration 600. The log prints the old value (now in _endTime) and the new duration.
            _endTime = _duration;
            _duration = (int)(_duration - _startTime);

            SVDebugLog.SplunkLogError("BlobCorruptFix: Boost duration was: " + _endTime + " set to: " + _duration, string.Empty, string.Empty, SVDebugLog.SplunkSampleId.Default);
        }
    }

    #endregion

    #region Application helpers

    /// <summary>
    /// Apply boosts as object values.
    /// </summary>
    /// <param name="valueToBoost"></param>
    /// <param name="type"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public object ApplyBoost(object valueToBoost, BoostModifierType type, params System.Object[] parameters)
    {
        if( _data == null || _data.mods == null ) {
            return valueToBoost;
        }

        // Modifiers of the requested type run in list order, each taking the previous result, so
        // their order in the proto data matters. This overload and the string one do not filter
        // SetExcluded.
        foreach( ProtoBoostModifier mod in _data.mods ) {
            if( mod.type == type ) {
                valueToBoost = mod.ApplyModifier(valueToBoost, parameters);
            }
        }

        return valueToBoost;
    }

    /// <summary>
    /// Apply boost for int values.
    /// </summary>
    /// <param name="valueToBoost"></param>
    /// <param name="type"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public int ApplyBoost( int valueToBoost, BoostModifierType type, params System.Object[] parameters ) {
        if( _data == null || _data.mods == null ) {
            return valueToBoost;
        }

        foreach( ProtoBoostModifier mod in _data.mods ) {
            if( mod.type == type ) {
                // SetExcluded modifiers apply only when the first parameter is a
                // ProtoInventoryItem whose forEventId matches the boost's groupId, ignoring case.
                // Otherwise they are skipped.
                if(mod.type == BoostModifierType.SetExcluded) {
                    if(parameters.Length >= 1
                            && parameters[0] is ProtoInventoryItem) {
                        ProtoInventoryItem inventory = parameters[0] as ProtoInventoryItem;
                        if(inventory.forEventId.Equals(Data.groupId, StringComparison.OrdinalIgnoreCase)) {
                            valueToBoost = mod.ApplyModifier(valueToBoost, parameters);
                        }
                    }
                }
                else {
                    valueToBoost = mod.ApplyModifier(valueToBoost, parameters);
                }
            }
        }

        return valueToBoost;
    }

    /// <summary>
    /// Apply boost for int values.
    /// with factorDiff.
    /// </summary>
    /// <param name="valueToBoost"></param>
    /// <param name="type"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public int ApplyBoost( int valueToBoost, BoostModifierType type, double factorDiff, params System.Object[] parameters ) {
        if (_data == null || _data.mods == null) {
            return valueToBoost;
        }

        foreach (ProtoBoostModifier mod in _data.mods) {
            if (mod.type == type) {
                // The SetExcluded path does not pass factorDiff to the modifier; only the other
                // types receive it.
                if(mod.type == BoostModifierType.SetExcluded) {
                    if(parameters.Length >= 1
                            && parameters[0] is ProtoInventoryItem) {
                        ProtoInventoryItem inventory = parameters[0] as ProtoInventoryItem;
                        if(inventory.forEventId.Equals(Data.groupId, StringComparison.OrdinalIgnoreCase)) {
                            valueToBoost = mod.ApplyModifier(valueToBoost, parameters);
                        }
                    }
                }
                else {
                    valueToBoost = mod.ApplyModifier(valueToBoost, factorDiff, parameters);
                }
            }
        }

        return valueToBoost;
    }

    /// <summary>
    /// Apply boost for float values.
    /// </summary>
    /// <param name="valueToBoost"></param>
    /// <param name="type"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public float ApplyBoost( float valueToBoost, BoostModifierType type, params System.Object[] parameters ) {
        if( _data == null || _data.mods == null ) {
            return valueToBoost;
        }

        foreach( ProtoBoostModifier mod in _data.mods ) {
            if( mod.type == type ) {
                if(mod.type == BoostModifierType.SetExcluded) {
                    if(parameters.Length >= 1
                            && parameters[0] is ProtoInventoryItem) {
                        ProtoInventoryItem inventory = parameters[0] as ProtoInventoryItem;
                        if(inventory.forEventId.Equals(Data.groupId, StringComparison.OrdinalIgnoreCase)) {
                            valueToBoost = mod.ApplyModifier(valueToBoost, parameters);
                        }
                    }
                }
                else {
                    valueToBoost = mod.ApplyModifier(valueToBoost, parameters);
                }
            }
        }

        return valueToBoost;
    }
    
    /// <summary>
    /// Apply boost for string values.
    /// </summary>
    /// <param name="valueToBoost"></param>
    /// <param name="type"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public string ApplyBoost( string valueToBoost, BoostModifierType type, params System.Object[] parameters ) {
        if( _data == null || _data.mods == null ) {
            return valueToBoost;
        }

        foreach( ProtoBoostModifier mod in _data.mods ) {
            if( mod.type == type ) {
                valueToBoost = mod.ApplyModifier(valueToBoost, parameters);
            }
        }
        
        return valueToBoost;
    }

    #endregion

    #region Static helpers for Card Boosters...

    /// <summary>
    /// Get Card Boost Price Text. This text will be displayed on GUI.
    /// </summary>
    /// <returns></returns>
    public static string GetPriceText( ProtoBoost protoBoost , bool isFree = false, bool noPrice = false)
    {
        string priceText;

        // Precedence is free, then usable consumables, then the plain buy label, then the
        // formatted price.
        if (isFree)
        {
            priceText = ZLoc.T2("Dialogs", "Event_MarketCard_Boost_Free");
        }
        else if (BoostManager.HasEnoughConsumablesToActivate(protoBoost))
        {
            int consumableAmount = BoostManager.GetConsumableAmount(protoBoost);

            // A required amount of 1 or less uses the single-consumable label.
            if (consumableAmount > 1)
            {
                priceText = ZLoc.T2("Dialogs", "Event_Boost_MarketCard_UseMultipleConsumables", "amount", consumableAmount);
            }
            else
            {
                priceText = ZLoc.T2("Dialogs", "Event_Boost_MarketCard_UseSingleConsumable");
            }
        }
        else if (noPrice)
        {
            priceText = ZLoc.T2("Dialogs", "Event_Boost_MarketCard_BuyButton");
        }
        else
        {
            priceText = LocaleFormatter.formatNumber(protoBoost.GetPrice(), "number", false);
        }

        return priceText;
    }

    /// <summary>
    /// Get a list of Effect names.
    /// This is from comma delimited string, "Prefabs" string in the proto data.
    /// </summary>
    /// <param name="protoBoost"></param>
    /// <returns></returns>
    public static List<string> GetPrefabNames(ProtoBoost protoBoost)
    {
        char[] delimiters = { ',', ';' };
        // Split keeps empty entries and surrounding spaces, so "a, b" yields "a" and " b".
        // Activate loads each entry as given.
        List<string> result = protoBoost.prefabs.Split(delimiters).ToList();

        if (result != null && result.Count > 0)
        {
            return result;
        }

        return null;
    }

    /// <summary>
    /// Check if a boost applies to the loot table.
    /// </summary>
    /// <param name="lootTableId"></param>
    /// <param name="boost"></param>
    /// <returns></returns>
    public static bool IsBoostApplicableToLootTable(string lootTableId, Boost boost = null)
    {
        return IsBoostApplicable(lootTableId, null, boost);
    }

    public static bool IsBoostApplicable(string lootTableId, string itemId, Boost boost) {
        
        List<Boost> boosts = new List<Boost>(0);
        // A null boost means every currently active boost is checked. They are copied into a new
        // list first.
        if( boost == null ) {
            boosts.AddRange(BoostManager.Instance.ActiveBoosts);
        }
        else 
        {
            boosts.Add(boost);
        }

        return AnyBoostApplicable(lootTableId, itemId, boosts);
    }

    public static bool AnyBoostApplicable(string lootTableId, string itemId, List<Boost> boosts) {
        return GetApplicableBoosts(lootTableId, itemId, boosts).Count > 0;
    }

    public static List<Boost> GetApplicableBoosts(string lootTableId, string itemId, List<Boost> boosts) {
        List<Boost> list = new List<Boost>(0);

        if( boosts != null ) {
            foreach( Boost boost in boosts ) {
                // The else-if chain adds a boost at most once, even when it has several matching
                // loot modifier types.
                if( boost != null && boost.Data.HasModifierOfType(BoostModifierType.LootTable_DropAmount, lootTableId, itemId) ) {
                    list.Add(boost);
                }
                else if( boost != null && boost.Data.HasModifierOfType(BoostModifierType.LootTableGroup_DropMultiplier, lootTableId, itemId) ) {
                    list.Add(boost);
                }
                else if( boost != null && boost.Data.HasModifierOfType(BoostModifierType.LootTable_BonusHeroDropRate, lootTableId, itemId)) {
                    list.Add(boost);
                }
            }
        }

        return list;
    }

    #endregion
}
