// Stand-in for NGUI, the third-party Unity UI library that no registry serves: the widgets keep
// the state the game sets (texts, sprite names, colours, sizes, values) so that a test or the
// start can read what a screen shows; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public int depth { get; set; }

	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
}

/// <summary>One sprite of an atlas.</summary>
public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}

/// <summary>A set of named sprites; any name asked for is one of them.</summary>
public class UIAtlas : MonoBehaviour
{
	readonly Dictionary<string, UISpriteData> _sprites = new Dictionary<string, UISpriteData>();

	public UISpriteData GetSprite(string spriteName)
	{
		if (string.IsNullOrEmpty(spriteName)) return null;
		UISpriteData sprite;
		if (!_sprites.TryGetValue(spriteName, out sprite))
		{
			_sprites[spriteName] = sprite = new UISpriteData { name = spriteName, width = 100, height = 100 };
		}
		return sprite;
	}
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }

	public UISpriteData GetAtlasSprite() { return atlas == null ? null : atlas.GetSprite(spriteName); }

	protected virtual void Awake() { }

	public override void MakePixelPerfect()
	{
		UISpriteData sprite = GetAtlasSprite();
		if (sprite == null) return;
		width = sprite.width;
		height = sprite.height;
	}
}

public class UITexture : UIBasicSprite
{
	public Material material { get; set; }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = string.Empty;
}

public class UIPanel : UIRect
{
	public int depth { get; set; }

	/// <summary>The frame the panel was last asked to redraw in.</summary>
	public int refreshedFrame { get; private set; } = -1;

	public void Refresh() { refreshedFrame = Time.frameCount; }
}

public class UIInput : MonoBehaviour
{
	public string value { get; set; } = string.Empty;
	public string defaultText { get; set; } = string.Empty;
}

public class UISlider : MonoBehaviour
{
	float _value;

	/// <summary>0 to 1.</summary>
	public float value
	{
		get { return _value; }
		set { _value = Mathf.Clamp01(value); }
	}
}

/// <summary>
/// A drag on its object (the OnPress and OnDrag that NGUI's UIDragScrollView passes to its Press and
/// Drag) moves its contents by as much; the release that ends a drag calls onDragFinished.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onDragFinished;

	bool _dragged;

	public Vector3 scrollOffset { get; private set; }

	public void ResetPosition() { scrollOffset = Vector3.zero; }

	void OnPress(bool pressed)
	{
		if (!pressed && _dragged && onDragFinished != null) onDragFinished();
		_dragged = false;
	}

	void OnDrag(Vector2 delta)
	{
		_dragged = true;
		scrollOffset += (Vector3)delta;
	}
}
