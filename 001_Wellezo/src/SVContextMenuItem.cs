/*
 * One menu entry: SetInfo fills its sprite and localized label, and a click on its button closes
 * the owning menu before raising Clicked with this item.
 */
using System;
using UnityEngine;

public class SVContextMenuItem : MonoBehaviour
{
    public event Action<SVContextMenuItem> Clicked;

	public UISprite					Sprite;
    public SVLocLabel				Label;
    public SVButtonCallDelegate		Button;

    public SVContextMenu ContextMenu { get; set; }

    private void Start()
    {
        // ContextMenu must be set before a click arrives, as AddItem does.
        Button.Clicked += Button_Clicked;
    }

    void Button_Clicked(SVButtonCallDelegate dispatchingComponent)
    {
        ContextMenu.Close();

        if (Clicked != null)
            Clicked(this);
    }


    public void SetInfo(string icon, string locKey, float iconScale = 1.0f)
    {
        Sprite.SetSprite(icon);
        // Multiplies the current scale, so repeated calls compound it; e.g. 0.5 twice gives 0.25.
        Sprite.transform.localScale *=  iconScale;
        Label.LocKey = locKey;
        Label.Localize();
    }
}
