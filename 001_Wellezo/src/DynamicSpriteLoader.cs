/*
 * Makes sure this object has a UISprite showing spriteName from atlasName, adding the component if
 * needed.
 */
using UnityEngine;

public class DynamicSpriteLoader : MonoBehaviour
{
	public string spriteName;

	public string atlasName;

	private UISprite _spriteComponent;

	private void Awake()
	{
		SetSprite();
	}

	private void Start()
	{
		SetSprite();
	}

	private void SetSprite()
	{
		_spriteComponent = GetComponent<UISprite>();
		if (_spriteComponent == null)
		{
			_spriteComponent = base.gameObject.AddComponent<UISprite>();
		}
		// Runs in both Awake and Start; it sets the sprite only when none is named or the atlas
		// lacks it, so a valid sprite is left alone.
		if (string.IsNullOrEmpty(_spriteComponent.spriteName) || _spriteComponent.GetAtlasSprite() == null)
		{
			_spriteComponent.SetSprite(spriteName, true, true, false, atlasName);
		}
	}
}
