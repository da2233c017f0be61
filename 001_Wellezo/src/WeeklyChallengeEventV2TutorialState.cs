/*
 * Tracks the weekly challenge intro tutorial and reconciles challenge timing on entry. Starting
 * the tutorial and finishing it each record stats; finishing also completes the intro quest and
 * fires StartChallenge. Both entry paths, fresh or restored from storage, run the base logic and
 * then reset reward-threshold save data when the challenge is unstarted (start timestamp -1) or
 * already past its end.
 */
using UnityEngine;

public class WeeklyChallengeEventV2TutorialState : EventV2TutorialState<WeeklyChallengeEventV2Manager.Trigger, WeeklyChallengeEventV2Manager.EventContext>
{
    protected override void StartFTUE(string questId) 
    {
        base.StartFTUE(questId);
        StatManager.Instance.TrackCount("game_stats", "questline_start_ftue_intro_weeklychallenge_1", 1);
        StatManager.Instance.TrackMilestone("WPC_FTUE", "1");
    }

    protected override void EndTutorial()
    {
        StatManager.Instance.TrackCount("game_stats", "questline_complete_ftue_intro_weeklychallenge_1", 1);
        SVQuestManager.Instance.CompleteQuestWithId(_context.ProtoEventV2.introFTUEQuestId, true);

        // The intro quest is completed before StartChallenge fires.
        _machine.Trigger(WeeklyChallengeEventV2Manager.Trigger.StartChallenge);
    }

    public void PlayTutorial() {
        this.StartFTUE();
    }

    protected override void DoEnteringFromStorage()
    {
        base.DoEnteringFromStorage();
        InitWeeklyChallengeProgress();
    }

    protected override void DoEntering()
    {
        base.DoEntering();
        InitWeeklyChallengeProgress();
    }

    #region Weekly challenge helper functions

    protected void InitWeeklyChallengeProgress()
    {
        if (_context.ChallengeStartTimestamp == -1)
        {
            _context.SetRewardThresholdSaveData();
        }
        else
        {
            long currentTimestamp = SVTime.CurrentUnix();
            // The last-seen time only moves forward: with a stored 1000 and a device reading of
            // 900, 1000 is kept and used for the end check.
            if (currentTimestamp > _context.ChallengeLastTimestamp)
            {
                // Challenge active, update the last timestamp.
                _context.ChallengeLastTimestamp = currentTimestamp;
            }
            else
            {
                // Device time was messed with :(, use the old timestamp
                currentTimestamp = _context.ChallengeLastTimestamp;
            }

            if (currentTimestamp > _context.ChallengeEndTimestamp)
            {
                // Challenge is no longer active
                _context.SetRewardThresholdSaveData();
            }
        }
    }
    #endregion
}
