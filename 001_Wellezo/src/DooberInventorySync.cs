using UnityEngine;
using System.Collections.Generic;
using Wellezo.Core.Util;

public class DooberInventorySync : MonoBehaviour
{
	void Start()
	{
		SVEngineNotifications.GameDidLoad += OnGameDidLoad;
	}

	void OnGameDidLoad()
	{
		// Unsubscribes first so the transfer runs at most once.
		SVEngineNotifications.GameDidLoad -= OnGameDidLoad;

		if(InventoryHelper.Doobers != null)
		{
			List<string> keysToRemove = new List<string>();
			// Keys are collected and removed after the loop because removing while enumerating
			// Items would invalidate the enumerator.
			foreach (KeyValuePair<string, int> entry in InventoryHelper.Doobers.Items)
			{
				InventoryHelper.Currency.Add(entry.Key, entry.Value, "dooberInventorySync");
				keysToRemove.Add(entry.Key);
			}
			
			//A little hacky but we absolutely dont want doober inventory to sync anymore pass new dialog
			foreach(string key in keysToRemove)
			{
				InventoryHelper.Doobers.GetInventoryList().Remove(key);
			}
		}
		// Removes only this component, not its GameObject.
		Destroy(this);
	}
}
