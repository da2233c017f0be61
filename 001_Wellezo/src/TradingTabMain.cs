/*
 * Restores the last selected trading tab by its name, defaulting to GlobalTab. It records a stat
 * count for each tab selection.
 */
using UnityEngine;

public class TradingTabMain : MonoBehaviour
{
	/// <summary>
	/// Because this field is static, the choice outlives each instance. It is null until a tab is
	/// first selected.
	/// </summary>
	private static string _lastTabSelected;

	public ToggleTab GlobalTab;
	public ToggleTab FriendsTab;
	
	private void Start()
	{
		GlobalTab.Selected += OnTabSelected;
		FriendsTab.Selected += OnTabSelected;
		
		bool trySelect = false;
		if (_lastTabSelected.IsNotNullOrEmpty())
		{
			if (GlobalTab.name == _lastTabSelected)
			{
				GlobalTab.Select();
				trySelect = true;
			}
			else if (FriendsTab.name == _lastTabSelected)
			{
				FriendsTab.Select();
				trySelect = true;
			}
		}
		
		// This covers no stored name and a name that matches neither tab.
		if (!trySelect)
		{
			GlobalTab.Select();
		}
	}

	private void OnTabSelected(ToggleTab tab)
	{
		// Track last tab selected.
		_lastTabSelected = tab.name;

		if (tab == GlobalTab)
		{ 
			StatManager.Instance.TrackCount("game_actions", "social_trading", "view_buy", "click_tab", "global", 1);
		}
		else
		{
			StatManager.Instance.TrackCount("game_actions", "social_trading", "view_buy", "click_tab", "friends", 1);
		}
	}

	private void OnDestroy()
	{
		GlobalTab.Selected -= OnTabSelected;
		FriendsTab.Selected -= OnTabSelected;
	}
}
