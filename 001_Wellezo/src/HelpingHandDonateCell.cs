using UnityEngine;

/// <summary>A farm hand in the helping hand dialog, which the player taps to send it.</summary>
public class HelpingHandDonateCell : MonoBehaviour
{
	private HelpingHandDialog _dialog;
	private bool _isFunctional;

	public ProtoHero Hero { get; private set; }

	public void Setup(HelpingHandDialog dialog, ProtoHero hero, bool isFunctional)
	{
		_dialog = dialog;
		Hero = hero;
		_isFunctional = isFunctional;
	}

	/// <summary>The cell's tap: sends the farm hand, when the dialog can.</summary>
	public void OnClick()
	{
		if (_isFunctional && _dialog != null)
		{
			_dialog.SendFarmHand(Hero.id);
		}
	}
}
