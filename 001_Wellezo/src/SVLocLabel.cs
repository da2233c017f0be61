using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// A label that shows the text of its key in the current locale, with its tokens filled, and shows
/// it again when the locale changes.
/// </summary>
public class SVLocLabel : UILabel
{
	public string Package = "Dialogs";

	public string LocKey { get; set; }

	private Dictionary<string, object> _replacements;

	private void OnEnable()
	{
		ZLocManager.LocaleChanged += Relocalize;
	}

	private void OnDisable()
	{
		ZLocManager.LocaleChanged -= Relocalize;
	}

	private void Relocalize()
	{
		Localize(_replacements);
	}

	public void Localize(Dictionary<string, object> replacements = null)
	{
		_replacements = replacements;
		if (!string.IsNullOrEmpty(LocKey))
		{
			text = ZLoc.T(Package, LocKey, replacements);
		}
	}

	public void Localize(string token, object value)
	{
		Localize(new Dictionary<string, object> { { token, value } });
	}
}
