/*
 * Brings in CallbackArgs, the single argument passed to an alliance result callback.
 */
using Legacy.Wellezo.Dravalin.GuildsV2;

public delegate void AllianceResultCallback(CallbackArgs result);
