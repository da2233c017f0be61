using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

/// <summary>
/// A speech bubble on a dialog, which the scripted actions fill with localized text and hide. The
/// bubble shows while its label's object is active.
/// </summary>
public class DialogSpeechBubble : MonoBehaviour
{
	public UILabel speechBubbleLabel;

	public void SetSpeechBubbleText(string locKey, string locPackage)
	{
		speechBubbleLabel.text = ZLoc.T(locPackage, locKey);
		speechBubbleLabel.gameObject.SetActive(true);
	}

	public void HideSpeechBubble()
	{
		speechBubbleLabel.gameObject.SetActive(false);
	}
}
