using UnityEngine;

/// <summary>
/// Copies every clip from the prefab's Animation onto this object's Animation, using the prefab's
/// originalClip as the default clip.
/// </summary>
public class DynamicAnimationLoader : MonoBehaviour
{
	public string prefabPath;

	public string originalClip;

	private void Awake()
	{
		GameObject gameObject = SVAssetManager.Load<GameObject>(prefabPath);
		if ((bool)gameObject)
		{
			Animation component = gameObject.GetComponent<Animation>();
			Animation animation = GetComponent<Animation>();
			if (animation == null)
			{
				animation = base.gameObject.AddComponent<Animation>();
			}
			if ((bool)component && (bool)animation)
			{
				animation.clip = component.GetClip(originalClip);
				foreach (AnimationState item in component)
				{
					animation.AddClip(item.clip, item.clip.name);
				}
			}
		}
	}
}
