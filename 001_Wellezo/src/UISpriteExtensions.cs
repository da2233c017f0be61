using UnityEngine;

/// <summary>Setting a sprite by name.</summary>
public static class UISpriteExtensions
{
	/// <summary>
	/// Shows the sprite of that name, from the atlas named (an atlas asset), else with findAtlas the
	/// UI's atlas that holds it, else the sprite's own atlas; then, with makePixelPerfect, sizes
	/// the widget to the sprite, or with keepHeight scales it to the widget's height.
	/// </summary>
	public static void SetSprite(this UISprite sprite, string spriteName, bool makePixelPerfect = false, bool findAtlas = false, bool keepHeight = false, string atlasName = null)
	{
		UIAtlas atlas = null;
		if (!string.IsNullOrEmpty(atlasName))
		{
			GameObject atlasAsset = SVAssetManager.Load<GameObject>(atlasName);
			atlas = atlasAsset == null ? null : atlasAsset.GetComponent<UIAtlas>() ?? atlasAsset.AddComponent<UIAtlas>();
		}
		if (atlas == null && findAtlas && SVUIManager.Instance != null)
		{
			atlas = SVUIManager.Instance.GetAtlasForSpriteName(spriteName);
		}
		if (atlas != null)
		{
			sprite.atlas = atlas;
		}
		sprite.spriteName = spriteName;
		if (makePixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
		else if (keepHeight)
		{
			UISpriteData data = sprite.GetAtlasSprite();
			if (data != null && data.height > 0)
			{
				sprite.width = Mathf.RoundToInt((float)data.width * sprite.height / data.height);
			}
		}
	}
}
