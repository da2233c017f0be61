using UnityEngine;

/// <summary>
/// A profile picture in its mask, over a background sprite that may cast a shadow.
/// </summary>
public class MaskedProfilePicture : MonoBehaviour
{
	public UISprite background;
	public GameObject shadow;

	public void SetBackgroundSprite(string spriteName)
	{
		if (background != null)
		{
			background.spriteName = spriteName;
		}
	}

	public void SetShadow(bool visible)
	{
		if (shadow != null)
		{
			shadow.SetActive(visible);
		}
	}
}
