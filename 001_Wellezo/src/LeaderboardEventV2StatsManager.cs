/*
 * Keeps per-player counts of leaderboard medals and attempted events in inventory flags and
 * reports them to analytics. UpdateStageCompletionStats runs when the reward state exits with
 * unrewarded stage rewards. It adds one flag for the stage's reward tier and counts an attempt
 * when the stage is the event's first. It then updates the shared completion stats and tracks a
 * count built from the tier's running total and its share of attempts.
 */
using System;


public class LeaderboardEventV2StatsManager : EventV2StatsManager
{
  private const string kOfferEvent_MedalEarnedKeyPrefix = "OfferEvent_MedalsEarned_";
  private const string kOfferEvent_EventsAttempted = "OfferEvent_EventsAttempted";
  private const string LeaderboardEventV2StatsManagerKey = "LeaderboardEventV2StatsManager";

  public LeaderboardEventV2StatsManager ()
  {
    return;
  }

  public static int GetMedalsEarned(string medal)
  {
    int count = 0;
    // Lower-cased so any casing of a tier id matches; unknown names return 0.
    medal = medal.ToLower();
    switch (medal)
    {
      case "gold":
        count = LeaderboardEventV2StatsManager.GetGoldMedalsEarned();
        break;
      case "silver":
        count = LeaderboardEventV2StatsManager.GetSilverMedalsEarned();
        break;
      case "bronze":
        count = LeaderboardEventV2StatsManager.GetBronzeMedalsEarned();
        break;
      case "notrophy":
        count = LeaderboardEventV2StatsManager.GetNoTrophyMedalsEarned();
        break;
    }
    return count;
  }

  public static int GetGoldMedalsEarned()
  {
    // Flags are written with the raw tier id, so both the capitalised and lower-case keys are
    // summed.
    return InventoryHelper.Flags.GetCount("OfferEvent_MedalsEarned_Gold") + InventoryHelper.Flags.GetCount("OfferEvent_MedalsEarned_gold");
  }

  public static int GetSilverMedalsEarned()
  {
    return InventoryHelper.Flags.GetCount("OfferEvent_MedalsEarned_Silver") + InventoryHelper.Flags.GetCount("OfferEvent_MedalsEarned_silver");
  }

  public static int GetBronzeMedalsEarned()
  {
    return InventoryHelper.Flags.GetCount("OfferEvent_MedalsEarned_Bronze") + InventoryHelper.Flags.GetCount("OfferEvent_MedalsEarned_bronze");
  }

  public static int GetNoTrophyMedalsEarned()
  {
    return InventoryHelper.Flags.GetCount("OfferEvent_MedalsEarned_NoTrophy") + InventoryHelper.Flags.GetCount("OfferEvent_MedalsEarned_notrophy");
  }

  public static int GetOfferEventsAttempted()
  {
    return InventoryHelper.Flags.GetCount("OfferEvent_EventsAttempted");
  }

  public static void UpdateStageCompletionStats(LeaderboardEventV2Manager.EventContext context)
  {
    if (context == null)
    {
      return;
    }
    LeaderboardStage stage = context.CurrentStageData;
    // Nothing is recorded without a current stage, a reward tier, or the flags store.
    if (stage != null && stage.currentRewardTier != null && InventoryHelper.Flags != null)
    {
      StatManager.Instance.TrackMilestone("event_completed_" + stage.id, stage.currentRewardTier.tierId + ":" + stage.rank);
      InventoryHelper.Flags.Add("OfferEvent_MedalsEarned_" + stage.currentRewardTier.tierId, 1, "LeaderboardEventV2StatsManager", false, null, true);
      LeaderboardEventV2StatsManager.UpdateEventAttemptedStat(context);
      EventV2StatsManager.UpdateEventCompletionStats();
      // Read after the Add above, so the total includes this stage's medal.
      int medalsEarned = LeaderboardEventV2StatsManager.GetMedalsEarned(stage.currentRewardTier.tierId);
      // Example: 3 gold medals over 12 attempts gives the labels leaderboard_gold_won_3,
      // total_leaderboard_events_12 and gold_pct_0.25.
      StatManager.Instance.TrackCount("game_stats", "leaderboard_completion", "leaderboard_" + stage.currentRewardTier.tierId + "_won_" + medalsEarned, "total_leaderboard_events_" + LeaderboardEventV2StatsManager.GetOfferEventsAttempted(), stage.currentRewardTier.tierId + "_pct_" + ((float)medalsEarned / (float)LeaderboardEventV2StatsManager.GetOfferEventsAttempted()).ToString("N2"), 1);
    }
  }

  public static void UpdateEventAttemptedStat(LeaderboardEventV2Manager.EventContext context)
  {
    ProtoLeaderboardEventV2 leaderboardEvent = context.ProtoEventV2 as ProtoLeaderboardEventV2;
    // An attempt counts only for the event's first stage, so a multi-stage event adds a single
    // attempt.
    if (leaderboardEvent != null && context.CurrentStageData != null && context.CurrentStageData.id.Equals(leaderboardEvent.leaderboardStages[0].leaderboardId))
    {
      InventoryHelper.Flags.Add("OfferEvent_EventsAttempted", 1, "LeaderboardEventV2StatsManager", false, null, true);
    }
    return;
  }
}
