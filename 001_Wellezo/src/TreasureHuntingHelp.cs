/*
 * Records analytics for the treasure-hunting help dialog. Start tracks a view and disperses the
 * HUD, OnDialogClosing tracks a close and resets the HUD, and OnPurchaseClick tracks a click.
 */
using UnityEngine;


[RequireComponent(typeof(SVDialog))]
public class TreasureHuntingHelp : MonoBehaviour
{
	private void Start()
	{
		StatManager.Instance.TrackCount("hud_clicks", "motd", "Help-TreasureHunting", "view");
		StatManager.Instance.TrackCount("game_actions", "treasure_hunting", "help_dialog");
		HUDTween.RaiseTween(HUDTweenType.disperse);
	}

	private void OnDialogClosing()
	{
		StatManager.Instance.TrackCount("hud_clicks", "motd", "Help-TreasureHunting", "close");
		HUDTween.RaiseReset(HUDTweenType.disperse);
	}

	public void OnPurchaseClick()
	{
		StatManager.Instance.TrackCount("hud_clicks", "motd", "Help-TreasureHunting", "click");
	}
}
