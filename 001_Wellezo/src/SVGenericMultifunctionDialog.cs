using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

/// <summary>
/// A dialog with a title, a body and any number of buttons (children "Title", "Body" and
/// "Button0", "Button1", … with a label each). Pressing a button runs its callback and, with
/// DismissOnAnyButton, closes the dialog; a button without a callback only closes it. The texts are either given as they are or looked up by
/// key in the "Dialogs" package, with the replacements filled in.
/// </summary>
public class SVGenericMultifunctionDialog : MonoBehaviour
{
	public const string PrefabPath = "UI-Prefabs/GenericMultifunctionDialog";

	/// <summary>The button that the hardware back button and a tap outside press; -1 for none.</summary>
	public int HardwareBackButtonIndex = -1;

	public bool DismissOnFocusOutside;

	public bool DismissOnAnyButton;

	private Action[] _callbacks = new Action[0];
	private string[] _keys;
	private Dictionary<string, object> _replacements;

	public bool IsWaiting { get; private set; }

	public static SVGenericMultifunctionDialog Open(string title, string body, params string[] buttons)
	{
		SVGenericMultifunctionDialog dialog = Create();
		dialog.SetTexts(title, body, buttons);
		return dialog;
	}

	public static SVGenericMultifunctionDialog OpenLocalized(string titleKey, string bodyKey, params string[] buttonKeys)
	{
		SVGenericMultifunctionDialog dialog = Create();
		dialog.SetLocKeys(titleKey, bodyKey, buttonKeys);
		return dialog;
	}

	/// <summary>Opens a dialog whose first button is the red, destructive one.</summary>
	public static SVGenericMultifunctionDialog OpenWitRedButton(string title, string body, params string[] buttons)
	{
		SVGenericMultifunctionDialog dialog = Open(title, body, buttons);
		dialog.MarkRedButton(0);
		return dialog;
	}

	public static SVGenericMultifunctionDialog OpenLocalizedWithRedButton(string titleKey, string bodyKey, params string[] buttonKeys)
	{
		return OpenLocalizedWithRedButton(titleKey, bodyKey, false, buttonKeys);
	}

	/// <summary>As OpenLocalized, with the first button red, or the last one with redButtonLast.</summary>
	public static SVGenericMultifunctionDialog OpenLocalizedWithRedButton(string titleKey, string bodyKey, bool redButtonLast, params string[] buttonKeys)
	{
		SVGenericMultifunctionDialog dialog = OpenLocalized(titleKey, bodyKey, buttonKeys);
		dialog.MarkRedButton(redButtonLast ? buttonKeys.Length - 1 : 0);
		return dialog;
	}

	private static SVGenericMultifunctionDialog Create()
	{
		GameObject dialog = SVUIManager.Instance.OpenDialog(SVUIManager.Instance.GetCustomDialogPrefab(PrefabPath));
		return dialog.GetComponent<SVGenericMultifunctionDialog>() ?? dialog.AddComponent<SVGenericMultifunctionDialog>();
	}

	private GameObject Part(string name)
	{
		Transform part = transform.Find(name);
		if (part != null)
		{
			return part.gameObject;
		}
		GameObject made = NGUITools.AddChild(gameObject);
		made.name = name;
		made.AddComponent<UILabel>();
		return made;
	}

	/// <summary>The label of the title ("Title"), the body ("Body") or a button ("Button0", …).</summary>
	public UILabel Label(string part)
	{
		return Part(part).GetComponent<UILabel>();
	}

	private void SetTexts(string title, string body, string[] buttons)
	{
		Label("Title").text = title ?? string.Empty;
		Label("Body").text = body ?? string.Empty;
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = Part("Button" + i);
			button.GetComponent<UILabel>().text = buttons[i];
			if (button.GetComponent<UIButton>() == null)
			{
				int index = i;
				button.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => Press(index)));
			}
		}
	}

	private void MarkRedButton(int index)
	{
		if (index >= 0)
		{
			Label("Button" + index).color = Color.red;
		}
	}

	public void SetLocKeys(string titleKey, string bodyKey, params string[] buttonKeys)
	{
		_keys = new[] { titleKey, bodyKey }.Concat(buttonKeys).ToArray();
		Localize();
	}

	public void SetLocReplacements(Dictionary<string, object> replacements)
	{
		_replacements = replacements;
		Localize();
	}

	private void Localize()
	{
		if (_keys == null)
		{
			return;
		}
		string[] texts = _keys.Select(k => string.IsNullOrEmpty(k) ? string.Empty : ZLoc.T("Dialogs", k, _replacements)).ToArray();
		SetTexts(texts[0], texts[1], texts.Skip(2).ToArray());
	}

	/// <summary>Callbacks in button order; a null one does nothing.</summary>
	public void SetButtonCallbacks(params Action[] callbacks)
	{
		_callbacks = callbacks ?? new Action[0];
	}

	/// <summary>Hides the buttons while the dialog waits for an answer from elsewhere.</summary>
	public void SwitchToWaiting()
	{
		IsWaiting = true;
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
		{
			button.isEnabled = false;
		}
	}

	/// <summary>Shows the buttons again once the answer has come.</summary>
	public void SwitchToReady()
	{
		IsWaiting = false;
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
		{
			button.isEnabled = true;
		}
	}

	/// <summary>What pressing the button does: its callback, then closing if every button dismisses or it has none.</summary>
	public void Press(int index)
	{
		Action callback = index >= 0 && index < _callbacks.Length ? _callbacks[index] : null;
		callback?.Invoke();
		if (DismissOnAnyButton || callback == null)
		{
			Close();
		}
	}

	public void Close()
	{
		if (this != null && SVUIManager.Instance != null)
		{
			SVUIManager.Instance.CloseDialog(gameObject);
		}
	}
}
