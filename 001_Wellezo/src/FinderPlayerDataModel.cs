/*
 * Holds one player's finder result fields and fills them from a parsed JSON dictionary through
 * LoadJson. Nullable fields are read with WellezoUtil's nullable getters, while the strings and
 * ctmRoundId pass the field's current value as the default.
 */
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin;

/// <summary>
/// Model for finder player data results
/// </summary>
public class FinderPlayerDataModel : ILoadJson
{

    public long? CAD;
    public string cheaterTier;
    public long? clientVersion;
    public int ctmRoundId;
    public bool? excludeFromSearch;
    public int? level;
    public string matchedPlayerId;
    public bool? payer;
    public string playerId;
    public int? prevMonkeys;
    public int? prevWins;
    public long? paymentMade;

    public int? sessionsPerWeek;
    public int? version;

    public FinderPlayerDataModel()
    {
    }

    /// <summary>
    /// ILoadJson interface implementation
    /// </summary>
    public bool LoadJson(object obj)
    {
        // Any other object type, including null, fails the cast, so the method returns false
        // before assigning any field.
        Dictionary<string, object> jsonDict = obj as Dictionary<string, object>;
        if (jsonDict == null)
        {
            return false;
        }
        CAD = WellezoUtil.GetNullableInt64(jsonDict, "CAD");        
        cheaterTier = WellezoUtil.GetOrDefault(jsonDict, "cheaterTier", cheaterTier);
        clientVersion = WellezoUtil.GetNullableInt64(jsonDict, "clientVersion");
        // ctmRoundId is a non-nullable int; on a new instance the default passed here is 0.
        ctmRoundId = WellezoUtil.GetOrDefault(jsonDict, "ctmRoundId", ctmRoundId);
        excludeFromSearch = WellezoUtil.GetNullableBoolean(jsonDict, "excludeFromSearch");
        payer = WellezoUtil.GetNullableBoolean(jsonDict, "payer");        
        matchedPlayerId = WellezoUtil.GetOrDefault(jsonDict, "matchedPlayerId", matchedPlayerId);
        playerId = WellezoUtil.GetOrDefault(jsonDict, "playerId", playerId);
        level = WellezoUtil.GetNullableInt32(jsonDict, "level");
        prevMonkeys = WellezoUtil.GetNullableInt32(jsonDict, "prevMonkeys");
        prevWins = WellezoUtil.GetNullableInt32(jsonDict, "prevWins");
        
        paymentMade = WellezoUtil.GetNullableInt64(jsonDict, "paymentMade");
        sessionsPerWeek = WellezoUtil.GetNullableInt32(jsonDict, "sessionsPerWeek");
        
        // The key read here is "_version", with a leading underscore, not "version".
        version = WellezoUtil.GetNullableInt32(jsonDict, "_version");
        // Returns true without checking which keys were present.
        return true;
    }    
}
