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
}
