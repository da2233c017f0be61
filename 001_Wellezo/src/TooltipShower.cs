/*
 * Shows a localized tooltip while the object is pressed and destroys it on release. The text is
 * looked up in Start and again whenever UpdateLocale is called. The tooltip hangs from a child
 * anchor created on the first press, YOffset units above the object.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;


public class TooltipShower : MonoBehaviour
{
	public string Key;
	public string Package = "Dialogs";
	public GameObject TooltipPrefab;
	public float YOffset = 80f;
	private SVTooltip _tooltip;
	private GameObject _anchor;
	private string _localizedText = string.Empty;

	private void Start()
	{
		UpdateLocale(Package, Key);
	}

	public void UpdateLocale(string package, string key)
	{
		Package = package;
		Key = key;
		_localizedText = ZLoc.T(Package, Key);
	}

	public void OnMouseDown()
	{
		if(gameObject.activeInHierarchy)
		{
			ShowTooltip();
		}
	}

	public void OnMouseUp()
	{
		if(gameObject.activeInHierarchy && _tooltip != null)
		{
			_tooltip.Destroy();
			_tooltip = null;
		}
	}

	private void ShowTooltip()
	{
		if(_anchor == null)
		{
			// The anchor is reused on later presses, so a change to YOffset after the first press
			// has no effect.
			_anchor = new GameObject("Tooltip Anchor");
			_anchor.transform.parent = gameObject.transform;
			_anchor.transform.position = new Vector3(transform.position.x, transform.position.y + YOffset, transform.position.z);
		}
		_tooltip = SVTooltip.AddTooltip(_anchor, TooltipPrefab, _localizedText);
	}
}
