/*
 * Declares a handler delegate type taking an id, an event id and reward amounts keyed by name.
 */
using UnityEngine;

public delegate void IdEventRewardsHandler(string id, string eventId, System.Collections.Generic.Dictionary<string, int> rewards);
