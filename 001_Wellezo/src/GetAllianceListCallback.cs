/*
 * Brings in the list type and CallbackArgs used by the alliance list callback.
 */
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.GuildsV2;

public delegate void GetAllianceListCallback(CallbackArgs result, List<AllianceInfo> alliances);
