using UnityEngine;

/// <summary>
/// Short notices that float up from a spot of the screen: a label under the parent, gone once its
/// delay and duration have passed.
/// </summary>
public class SVFlyOffTextManager
{
	public static readonly SVFlyOffTextManager Instance = new SVFlyOffTextManager();

	public UILabel SpawnText(string text, Vector3 position, float duration, float delay, Transform parent)
	{
		GameObject notice = NGUITools.AddChild(parent.gameObject);
		notice.name = "FlyOffText";
		notice.transform.position = position;
		UILabel label = notice.AddComponent<UILabel>();
		label.text = text;
		Object.Destroy(notice, delay + duration);
		return label;
	}
}
