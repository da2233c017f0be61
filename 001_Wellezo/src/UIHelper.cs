using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Helpers for the game's widgets: icons, sizes, layers, visibility and reward doobers.</summary>
public static class UIHelper
{
	/// <summary>Shows the sprite on the widget, from the atlas given or the one that holds it.</summary>
	public static void SetIcon(string spriteName, UISprite sprite, bool makePixelPerfect = false, UIAtlas atlas = null)
	{
		if (sprite == null)
		{
			return;
		}
		if (SVUIManager.Instance != null)
		{
			sprite.atlas = SVUIManager.Instance.GetAtlasForSpriteName(spriteName, atlas) ?? sprite.atlas;
		}
		sprite.spriteName = spriteName;
		if (makePixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
	}

	/// <summary>Scales the sprite to fit height by width, keeping its shape.</summary>
	public static void ScaleToSize(UISprite sprite, int height, int width)
	{
		UISpriteData data = sprite.GetAtlasSprite();
		if (data == null || data.width == 0 || data.height == 0)
		{
			sprite.width = width;
			sprite.height = height;
			return;
		}
		float scale = Mathf.Min((float)width / data.width, (float)height / data.height);
		sprite.width = Mathf.RoundToInt(data.width * scale);
		sprite.height = Mathf.RoundToInt(data.height * scale);
	}

	/// <summary>The object's path from its root, as "Root.Child.Leaf".</summary>
	public static string FullyQualifiedName(GameObject go)
	{
		var names = new List<string>();
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			names.Add(t.name);
		}
		names.Reverse();
		return string.Join(".", names);
	}

	public static void MoveToLayer(Transform root, int layer)
	{
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.layer = layer;
		}
	}

	public static void SetWidgetsVisible(GameObject root, bool visible)
	{
		foreach (UIWidget widget in root.GetComponentsInChildren<UIWidget>(true))
		{
			widget.enabled = visible;
		}
	}

	public static void RemoveAllChildren(GameObject parent)
	{
		foreach (Transform child in parent.transform.Cast<Transform>().ToList())
		{
			child.gameObject.SetActive(false);
			Object.Destroy(child.gameObject);
		}
	}

	/// <summary>Puts the item's visual (its prefab) under the parent, playing the animation.</summary>
	public static void AttachVisual(GameObject parent, string itemId, string animation)
	{
		ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemId);
		GameObject prefab = SVAssetManager.Load<GameObject>(item != null && !string.IsNullOrEmpty(item.iconPrefab) ? item.iconPrefab : itemId);
		GameObject visual = NGUITools.AddChild(parent, prefab);
		Animation clip = visual.GetComponent<Animation>();
		if (clip != null)
		{
			clip.Play(animation);
		}
	}

	/// <summary>
	/// Hands the player a reward through a doober from the position: the index-th of a row of
	/// doobers leaves index times interval seconds after the first. With grant false it only flies.
	/// </summary>
	public static void DooberReward(string itemId, int amount, Vector3 position, int index = 0, bool grant = true, bool disperseOnMap = false, bool allowMaxOverflow = false, bool destinationIsHud = false, bool wasBoosted = false, bool hideAmount = false, float interval = 0.5f, System.Action onCollected = null)
	{
		if (SVUIManager.Instance == null || amount <= 0)
		{
			return;
		}
		SVDoober doober = SVUIManager.Instance.CreateDooberForResource(itemId, amount, position, index * interval, wasBoosted).GetComponent<SVDoober>();
		doober.disableGrant = !grant;
		doober.DisperseOnMap = disperseOnMap;
		doober.AllowMaxOverflow = allowMaxOverflow;
		doober.DestinationIsHud = destinationIsHud;
		doober.OnCollected = onCollected;
		if (hideAmount)
		{
			doober.TextColor = Color.clear;
		}
	}
}
