using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The themed events: the one running now, by its start and end times.</summary>
public class ThemedContentManager : MonoBehaviour
{
	public static ThemedContentManager Instance { get; private set; }

	private readonly Dictionary<string, ThemedContentHistory> _histories = new Dictionary<string, ThemedContentHistory>();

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

	/// <summary>The variant of the themed events the player is in, from the experiment.</summary>
	public static int getParentVariant()
	{
		return EosManager.Instance.GetExperimentVariantAsInt("tt_themed_content_parent");
	}

	/// <summary>
	/// The hard cash price in the player's variant: the price times the variant's
	/// ThemedHardCashMultiplier{variant} setting, rounded up; unchanged when the variant has none.
	/// </summary>
	public static int getOverrideHardCashValue(int value)
	{
		ProtoSetting multiplier = SVProtoDatabase.GetSetting("ThemedHardCashMultiplier" + getParentVariant());
		return multiplier == null ? value : (int)System.Math.Ceiling(value * (float)multiplier);
	}

	/// <summary>The progress of the theme, one phase per phase of the theme; null for an unknown theme.</summary>
	public ThemedContentHistory GetHistoryById(string themeId)
	{
		ThemedContentHistory history;
		ProtoThemedContent theme = SVProtoDatabase.GetDataByTypeAndId<ProtoThemedContent>(themeId);
		if (!_histories.TryGetValue(themeId, out history) && theme != null)
		{
			_histories[themeId] = history = new ThemedContentHistory();
			foreach (ProtoThemedContentPhase phase in theme.phases ?? new List<ProtoThemedContentPhase>())
			{
				history.PhaseHistory.Add(new ThemedContentHistory.ThemedContentHistoryRewards { QuestId = phase.questId });
			}
		}
		return history;
	}

	/// <summary>The quest of the running theme's phase that is under way, or null.</summary>
	public string GetActiveQuestId()
	{
		ProtoThemedContent active = GetActiveTheme();
		ProtoThemedContentPhase phase = active == null || active.phases == null ? null : active.phases.FirstOrDefault(p => SVQuestManager.isQuestStarted(p.questId) && !SVQuestManager.isQuestCompleted(p.questId));
		return phase == null ? null : phase.questId;
	}

	/// <summary>The index in the theme's phase list of the quest's phase; the last phase when the quest is none of them.</summary>
	public int GetActiveThemedContentHistoryRewardIndexFromList(List<ThemedContentHistory.ThemedContentHistoryRewards> list, string questId, string themeId)
	{
		int index = list.FindIndex(r => r.QuestId == questId);
		return index < 0 ? list.Count - 1 : index;
	}
}
