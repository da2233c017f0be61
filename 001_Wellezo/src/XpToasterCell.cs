/*
 * Shows one reward as an icon plus a localized amount label. When the UI manager finds an atlas
 * for the sprite name, the icon takes that sprite and is rescaled to its aspect ratio; otherwise
 * it keeps its current sprite and scale.
 */
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class XpToasterCell : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Label;

    public void Setup(string icon, int amount)
    {
        if (Icon != null)
        {
            UIAtlas iconAtlas = SVUIManager.Instance.GetAtlasForSpriteName(icon);
            Vector3 iconScale = Icon.transform.localScale;
            if (iconAtlas != null)
            {
                Icon.atlas = iconAtlas;
                Icon.spriteName = icon;
                Icon.MakePixelPerfect();
                // Keeps the original size on the sprite's longer side, so an original (80,80) with
                // a native (100,50) becomes (80,40).
                if (Icon.transform.localScale.x > Icon.transform.localScale.y)
                {
                    iconScale.y = iconScale.x * Icon.transform.localScale.y / Icon.transform.localScale.x;
                }
                else
                {
                    iconScale.x = iconScale.y * Icon.transform.localScale.x / Icon.transform.localScale.y;
                }
                Icon.transform.localScale = iconScale;
            }
        }

        if (Label != null)
        {
            Label.text = ZLoc.T2("Dialogs", "XpToaster_CellLabel", new object[] { "amount", amount });
        }
    }
}
