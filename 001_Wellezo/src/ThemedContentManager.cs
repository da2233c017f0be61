using System.Linq;
using UnityEngine;

/// <summary>The themed events: the one running now, by its start and end times.</summary>
public class ThemedContentManager : MonoBehaviour
{
	public static ThemedContentManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>The themed event running now, or null.</summary>
	private static ProtoThemedContent GetActiveTheme()
	{
		long now = NetStatus.GetServerAuthoritativeTime("themedContent");
		return SVProtoDatabase.GetDataByType<ProtoThemedContent>(false).Values.FirstOrDefault(
			t => t.startTimeExpression.EvaluateOrDefault(long.MaxValue) <= now && now < t.endTimeExpression.EvaluateOrDefault(0L));
	}

	/// <summary>The item that players gift one another in the themed event running now; null when none runs.</summary>
	public static string GetSocialGiftItemId()
	{
		ProtoThemedContent active = GetActiveTheme();
		return active == null ? null : active.socialGiftItemId;
	}

	/// <summary>The id of the themed event running now; null when none runs.</summary>
	public static string GetActiveThemeId()
	{
		ProtoThemedContent active = GetActiveTheme();
		return active == null ? null : active.id;
	}

	/// <summary>
	/// Grants the points to the running themed event: they fly from the position as a doober of the
	/// event's points item, which grants them. Nothing when no event runs or it has no points item.
	/// </summary>
	public void GrantProgressPointsToEventAndDobberPoints(int points, Vector3 position)
	{
		ProtoThemedContent active = GetActiveTheme();
		if (points <= 0 || active == null || string.IsNullOrEmpty(active.eventId))
		{
			return;
		}
		ProtoInventoryItem pointsItem = SVProtoDatabase.GetDataByType<ProtoInventoryItem>(false).Values.FirstOrDefault(i => i.isEventPoint && i.forEventId == active.eventId);
		if (pointsItem != null)
		{
			SVUIManager.Instance.CreateDooberForResource(pointsItem.id, points, position, 0f);
		}
	}
}
