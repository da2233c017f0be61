/*
 * Instantiates a prefab under this object, given directly or loaded through SVAssetManager by
 * path, and starts animation on the instance's AnimationPlayer. Start calls Setup with the
 * serialized fields. heroObject holds the single live instance, so a second Setup attaches nothing
 * unless a different path replaces it or Cleanup ran first. After attaching, OnAttach listeners
 * receive the instance before any animation setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AttachAndAnimate : MonoBehaviour
{
	public GameObject Prefab;

	public string PrefabPath;

	public string animationName;

	public bool stopAnimation;

	public bool forcePlayOnEnable;

	private GameObject heroObject;

	public List<AnimStageController> _controllersToSetup = new List<AnimStageController>();

	public event Action<GameObject> OnAttach;

	private void Start()
	{
		Setup(Prefab, PrefabPath);
	}

	private void OnEnable()
	{
		if (forcePlayOnEnable)
		{
			forcePlay(animationName);
		}
	}

	public void Cleanup()
	{
		UnityEngine.Object.Destroy(heroObject);
		heroObject = null;
	}

	public void Setup(GameObject prefab, string prefabPath)
	{
		if (prefab == null && prefabPath != null)
		{
			prefab = SVAssetManager.Load<GameObject>(prefabPath);
			// A path different from the stored one destroys the current instance so a new one can
			// attach; the same path keeps it, and the check below then skips attaching.
			if (heroObject != null && PrefabPath != prefabPath)
			{
				Cleanup();
			}
			PrefabPath = prefabPath;
		}
		// Attaches only when a prefab was resolved and no instance exists yet, so repeated calls
		// with a live instance change nothing.
		if (!(prefab == null) && !(heroObject != null))
		{
			heroObject = AttachHero(prefab, base.gameObject);
			Prefab = prefab;
			if (heroObject != null)
			{
				if (this.OnAttach != null)
				{
					this.OnAttach(heroObject);
				}
				AnimationPlayer component = heroObject.GetComponent<AnimationPlayer>();
				if (component != null)
				{
					// A non-empty list takes precedence: each non-null entry is set up and the
					// fallbacks below are skipped, even if every entry is null.
					int count = _controllersToSetup.Count;
					if (count > 0)
					{
						for (int i = 0; i < count; i++)
						{
							AnimStageController animStageController = _controllersToSetup[i];
							if (animStageController != null)
							{
								animStageController.Setup(component);
							}
						}
					}
					else
					{
						AnimStageController component2 = GetComponent<AnimStageController>();
						if (component2 != null)
						{
							component2.Setup(component);
						}
						else if (!string.IsNullOrEmpty(animationName))
						{
							component.Play(animationName, false, float.NegativeInfinity, null, null);
						}
						else
						{
							AnimationRandomizer component3 = GetComponent<AnimationRandomizer>();
							if (component3 != null)
							{
								component3.Setup(component);
							}
						}
					}
					// Runs after whichever setup branch ran above, so it comes after any playback
					// started there.
					if (stopAnimation)
					{
						component.Stop(false);
					}
				}
			}
		}
	}

	public void forcePlay(string animName)
	{
		// Unity calls OnEnable before Start, so on first activation forcePlayOnEnable finds no
		// instance unless Setup was called earlier.
		if (!(heroObject == null))
		{
			AnimationPlayer component = heroObject.GetComponent<AnimationPlayer>();
			if (component != null)
			{
				component.CrossFade(animName, true, float.NegativeInfinity, 0.025f, null, null);
			}
		}
	}

	public static GameObject AttachHero(GameObject heroPrefab, GameObject parentAnchor)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(heroPrefab);
		gameObject.transform.parent = parentAnchor.transform;
		// Copied after parenting, so the prefab's own local offset, rotation and scale apply
		// relative to the anchor.
		gameObject.transform.localPosition = heroPrefab.transform.localPosition;
		gameObject.transform.localRotation = heroPrefab.transform.localRotation;
		gameObject.transform.localScale = heroPrefab.transform.localScale;
		UIHelper.MoveToLayer(gameObject.transform, parentAnchor.layer);
		return gameObject;
	}
}
