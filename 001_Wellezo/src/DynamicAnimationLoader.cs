/*
 * In Awake, loads a prefab by path and copies each animation clip from its Animation component
 * onto this object's Animation, adding that component if missing, with the clip named originalClip
 * as the default.
 */
using UnityEngine;

public class DynamicAnimationLoader : MonoBehaviour
{
	public string prefabPath;

	public string originalClip;

	private void Awake()
	{
		GameObject prefab = SVAssetManager.Load<GameObject>(prefabPath);
		// If the prefab fails to load, nothing changes.
		if ((bool)prefab)
		{
			Animation prefabAnimation = prefab.GetComponent<Animation>();
			Animation animation = GetComponent<Animation>();
			if (animation == null)
			{
				animation = base.gameObject.AddComponent<Animation>();
			}
			if ((bool)prefabAnimation && (bool)animation)
			{
				animation.clip = prefabAnimation.GetClip(originalClip);
				foreach (AnimationState item in prefabAnimation)
				{
					animation.AddClip(item.clip, item.clip.name);
				}
			}
		}
	}
}
