using UnityEngine;

/// <summary>The panel that sends gifts in the experiment where a friend's first gift counts three times.</summary>
public class SendGiftsPanel3X : MonoBehaviour
{
	public const string ExperimentId = "tt_send_gifts_3x";

	/// <summary>Whether this player is in the experiment (a variant above control).</summary>
	public static bool experimentIsActive
	{
		get { return EosManager.Instance != null && EosManager.Instance.GetExperimentVariantAsInt(ExperimentId) > 0; }
	}
}
