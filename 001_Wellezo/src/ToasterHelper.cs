using System;
using System.Collections;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

/// <summary>
/// Shows the game's toasters: each is a copy of its prefab (a blank placeholder when the game does
/// not hold it) on the UI layer, with its text on a label and, where it has one, a button.
/// </summary>
public static class ToasterHelper
{
	/// <summary>The text of the toaster that says the game's servers can't be reached.</summary>
	public const string MDSMessageKey = "Toaster_NoConnection";

	private static SVToaster Show(string prefab, string text, float duration)
	{
		if (SVUIManager.Instance == null)
		{
			return null;
		}
		SVToaster toaster = SVUIManager.Instance.CreateUIElement<SVToaster>(SVAssetManager.Load<GameObject>("UI-Prefabs/Toasters/" + prefab));
		toaster.Duration = duration;
		UILabel label = toaster.GetComponentInChildren<UILabel>(true) ?? toaster.gameObject.AddComponent<UILabel>();
		label.text = text;
		return toaster;
	}

	/// <summary>The toaster that says the servers can't be reached (or the message of that key).</summary>
	public static void ShowMDSToaster(float duration, string messageKey = null)
	{
		Show("MDSToaster", ZLoc.T("Dialogs", messageKey ?? MDSMessageKey), duration);
	}

	public static void WaitAndShowMDSToaster(float delay, float duration)
	{
		if (SVUIManager.Instance != null)
		{
			SVUIManager.Instance.PerformActionWithDelay(delay, () => ShowMDSToaster(duration));
		}
	}

	public static void ShowInfoToaster(string text, float duration = 3f)
	{
		Show("InfoToaster", text, duration);
	}

	/// <summary>A toaster with an icon sprite and its text.</summary>
	public static void ShowOneIconToaster(string text, string iconSprite, string atlasName, float duration)
	{
		SVToaster toaster = Show("OneIconToaster", text, duration);
		if (toaster != null)
		{
			UISprite icon = toaster.GetComponentInChildren<UISprite>(true) ?? toaster.gameObject.AddComponent<UISprite>();
			UIHelper.SetIcon(iconSprite, icon);
		}
	}

	/// <summary>A toaster with a button that runs the action and dismisses the toaster.</summary>
	public static void ShowGenericActionToaster(string text, string buttonText, Action onButton, float duration)
	{
		SVToaster toaster = Show("GenericActionToaster", text, duration);
		if (toaster != null)
		{
			AddButton(toaster, buttonText, onButton);
		}
	}

	/// <summary>A toaster offering to buy the rest for amount of the premium currency.</summary>
	public static void ShowBuyoutToaster(string label, string iconSprite, int amount, Action onBuy, bool dismissOnBuy)
	{
		SVToaster toaster = Show("BuyoutToaster", label, 0f);
		if (toaster != null)
		{
			AddButton(toaster, amount.ToString(System.Globalization.CultureInfo.InvariantCulture), () =>
			{
				onBuy?.Invoke();
				if (dismissOnBuy && toaster != null)
				{
					toaster.Dismiss();
				}
			});
		}
	}

	private static void AddButton(SVToaster toaster, string text, Action onClick)
	{
		UIButton button = toaster.GetComponentInChildren<UIButton>(true);
		if (button == null)
		{
			var buttonObject = NGUITools.AddChild(toaster.gameObject);
			buttonObject.name = "Button";
			buttonObject.AddComponent<UILabel>().text = text;
			button = buttonObject.AddComponent<UIButton>();
		}
		button.onClick.Add(new EventDelegate(() => onClick?.Invoke()));
	}
}
