using System;
using UnityEngine;

/// <summary>
/// Engine-wide notifications: the events that systems raise and screens and managers listen to.
/// A handler added twice runs twice; removing one that was never added does nothing.
/// </summary>
public static class SVEngineNotifications
{
	/// <summary>inventory name, item name, new amount, change, whether the HUD updates</summary>
	public static event Action<string, string, int, int, bool> ResourceChanged;
	public static event Action<string> UIOpenDialog;
	public static event Action<string> UICloseDialog;
	public static event Action<bool> UIFrozen;
	public static event Action PeriodicUpdate3sec;
	public static event Action<string, SVQuestEventType> QuestEvent;
	public static event Action<string> QuestCompleteEvent;
	public static event Action GameDidLoad;
	public static event Action AlertManagerUpdate;
	public static event Action<GameObject, GameObject> PanelSnapped;
	public static event Action<string> FTUEComplete;
	/// <summary>sound id, the object it plays from (null for a 2D sound)</summary>
	public static event Action<string, GameObject> Sound;
	/// <summary>source, context, premium currency needed, called when the offer closes</summary>
	public static event Action<string, string, int, Action> NeedMorePremiumCurrency;
	public static event Action<SVButtonAction> ButtonAction;

	public static void RaiseResourceChanged(string inventoryName, string itemName, int amount, int delta, bool updateHud = true)
	{
		ResourceChanged?.Invoke(inventoryName, itemName, amount, delta, updateHud);
	}

	public static void RaiseUIOpenDialog(string dialogId) { UIOpenDialog?.Invoke(dialogId); }

	public static void RaiseUICloseDialog(string dialogId) { UICloseDialog?.Invoke(dialogId); }

	public static void RaiseUIFrozen(bool freeze) { UIFrozen?.Invoke(freeze); }

	public static void RaisePeriodicUpdate3sec() { PeriodicUpdate3sec?.Invoke(); }

	/// <summary>panel, the item it snapped to</summary>
	public static void RaisePanelSnapped(GameObject panel, GameObject item) { PanelSnapped?.Invoke(panel, item); }

	public static void RaiseQuestEvent(string questId, SVQuestEventType eventType) { QuestEvent?.Invoke(questId, eventType); }

	public static void RaiseQuestCompleteEvent(string questId) { QuestCompleteEvent?.Invoke(questId); }

	public static void RaiseGameDidLoad() { GameDidLoad?.Invoke(); }

	public static void RaiseAlertManagerUpdate() { AlertManagerUpdate?.Invoke(); }

	public static void RaiseSound(string soundId, GameObject source = null) { Sound?.Invoke(soundId, source); }

	public static void RaiseNeedMorePremiumCurrency(string source, string context, int amount, Action onClose = null)
	{
		NeedMorePremiumCurrency?.Invoke(source, context, amount, onClose);
	}

	public static void RaiseButtonAction(SVButtonAction action) { ButtonAction?.Invoke(action); }
}
