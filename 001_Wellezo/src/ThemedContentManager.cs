using System.Linq;
using UnityEngine;

/// <summary>The themed events: the one running now, by its start and end times.</summary>
public class ThemedContentManager : MonoBehaviour
{
	/// <summary>The item that players gift one another in the themed event running now; null when none runs.</summary>
	public static string GetSocialGiftItemId()
	{
		long now = NetStatus.GetServerAuthoritativeTime("themedContent");
		ProtoThemedContent active = SVProtoDatabase.GetDataByType<ProtoThemedContent>(false).Values.FirstOrDefault(
			t => t.startTimeExpression.EvaluateOrDefault(long.MaxValue) <= now && now < t.endTimeExpression.EvaluateOrDefault(0L));
		return active == null ? null : active.socialGiftItemId;
	}
}
