/*
 * Cycles a UISprite through sprite names and color tints read from two view-model properties for a
 * fixed time. A change to bindProperty calls CheckAndBind. OnBind stops any running cycle, reads
 * both lists, optionally shuffles the sprites, and starts UpdateSpriteFunction if either list has
 * items. The coroutine advances each list once per shuffleSpeedMs, wrapping its index, until the
 * elapsed time reaches millsecsToShuffleFor. A set toggleGameObject is hidden while sprites cycle,
 * then shown at the end as this object deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteShufflerBinder : UIBinderBase
{
	private UISprite _target;

	private Vector2 _originalSize;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string bindProperty;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string bindColorTint;

	public bool makePixelPerfect;

	public bool scaleToFit;

	public bool randomize;

	public int shuffleSpeedMs = 50;

	public int millsecsToShuffleFor = 1000;

	public GameObject toggleGameObject;

	/// <summary>
	/// These start as empty arrays so the Count checks work before any bind. A bind whose value is
	/// not the expected collection keeps the previous list.
	/// </summary>
	private string[] sprites = new string[0];

	private Color[] colors = new Color[0];

	private int _spritesIndex;

	private int _colorsIndex;

	private int _millisecondsShuffling;

	private Coroutine _shuffleCoroutine;

	protected override void HandlePropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e = null)
	{
		if (e != null && e.PropertyName == bindProperty)
		{
			CheckAndBind();
		}
	}

	protected override void OnBind()
	{
		// Stopping the old coroutine first keeps two cycles from stepping the same sprite at once.
		if (_shuffleCoroutine != null)
		{
			StopCoroutine(_shuffleCoroutine);
			_shuffleCoroutine = null;
		}
		// The size is captured only on the first bind, so scaleToFit always restores the size the
		// sprite had then, not one left by an earlier scale.
		if (_target == null)
		{
			_target = GetComponent<UISprite>();
			_originalSize = new Vector2(_target.width, _target.height);
		}
		if (!(_target == null))
		{
			object obj = null;
			if (!string.IsNullOrEmpty(bindProperty))
			{
				obj = Invoke(hostViewModel, bindProperty);
			}
			object obj2 = null;
			if (!string.IsNullOrEmpty(bindColorTint))
			{
				obj2 = Invoke(hostViewModel, bindColorTint);
			}
			// Each bind restarts both lists at their first entry and restarts the time budget.
			_spritesIndex = 0;
			_colorsIndex = 0;
			_millisecondsShuffling = 0;
			if (obj != null && obj is IEnumerable<string>)
			{
				// Any IEnumerable<string> is copied into an array here.
				sprites = (obj as IEnumerable<string>).ToArray();
				if (randomize)
				{
					Shuffle.InPlaceShuffle(sprites);
				}
			}
			if (obj2 != null && obj2 is IEnumerable<Color>)
			{
				colors = (obj2 as IEnumerable<Color>).ToArray();
			}
			// With neither list filled, no coroutine runs and the sprite keeps its current look.
			if (sprites.Count() > 0 || colors.Count() > 0)
			{
				_shuffleCoroutine = StartCoroutine(UpdateSpriteFunction());
			}
		}
	}

	private IEnumerator UpdateSpriteFunction()
	{
		while (_millisecondsShuffling < millsecsToShuffleFor)
		{
			// The wait comes before each change, so with the defaults 50 and 1000 the first change
			// shows after 0.05 s and the loop makes 20 steps.
			yield return new WaitForSeconds((float)shuffleSpeedMs / 1000f);
			if (sprites.Count() > 0)
			{
				if (toggleGameObject != null && toggleGameObject.activeSelf)
				{
					toggleGameObject.SetActive(value: false);
				}
				if (_spritesIndex >= sprites.Count())
				{
					_spritesIndex = 0;
				}
				UIHelper.SetIcon(sprites[_spritesIndex].ToString(), _target, makePixelPerfect);
				if (scaleToFit)
				{
					UIHelper.ScaleToSize(_target, (int)_originalSize.y, (int)_originalSize.x);
				}
				_spritesIndex++;
			}
			if (colors.Count() > 0)
			{
				if (_colorsIndex >= colors.Count())
				{
					_colorsIndex = 0;
				}
				_target.color = colors[_colorsIndex];
				_colorsIndex++;
			}
			_millisecondsShuffling += shuffleSpeedMs;
		}
		// Without a toggleGameObject the sprite simply stays on its last sprite and color.
		if (toggleGameObject != null)
		{
			toggleGameObject.SetActive(true);
			base.gameObject.SetActive(false);
			_millisecondsShuffling = 0;
		}
	}

	protected override void OnDestroy()
	{
		// Stopping the coroutine here keeps it from stepping a sprite whose owner is being
		// destroyed.
		if (_shuffleCoroutine != null)
		{
			StopCoroutine(_shuffleCoroutine);
			_shuffleCoroutine = null;
		}
		base.OnDestroy();
	}
}
