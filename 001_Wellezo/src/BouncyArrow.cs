using UnityEngine;

/// <summary>
/// The bouncing arrow that points the player at an object in the world. The arrow shown last is
/// the one RemoveArrow takes away.
/// </summary>
public class BouncyArrow : MonoBehaviour
{
	private static BouncyArrow s_shown;

	void Awake()
	{
		s_shown = this;
	}

	public static void RemoveArrow()
	{
		if (s_shown != null)
		{
			Destroy(s_shown.gameObject);
			s_shown = null;
		}
	}
}
