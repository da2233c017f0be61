using UnityEngine;

using System;
using System.Collections.Generic;

using Wellezo.Core.Util;

using ProtoBuf;

namespace Game.Waterfall
{

	//-----------------------------------------------------------------------------

	/**
	 * Progress of a limited time activity: milestones, token targets and boost durations.
	 *
	 * @class Waterfall.WaterfallLTA
	 */
	public class WaterfallLTA
	{
		//-------------------------------------------------------------------------
		#region "Private Constants"

		private const string kStartTimestamp = "StartTimestamp";
		private const string kStartTimestampActual = "StartTimestampActual";
		private const string kEndTimestamp = "EndTimestamp";
		private const string kCurrentLTAId = "LTAId";
		private const string kCurrentLTAName = "LTAName";
		private const string kStartingLevel = "StartingLevel";
		private const string kBoostId = "BoostId";
		private const string kBoostDuration = "BoostDuration";
		private const string kLTATokenTargetBase = "LTATokenTargetBase";
		private const string kLTATokenTarget = "LTATokenTarget";
		private const string kRewardDeco = "RewardDeco";
		private const string kFTUEOutro = "FTUEOutro";
		private const string kMilestoneProgress = "MilestoneProgress";

		#endregion


		//-------------------------------------------------------------------------
		#region "Private Members"

		private WaterfallManager _Manager;

		#endregion


		//-------------------------------------------------------------------------
		#region "Public Data Members"

		public string CurrentLTAId;                // LTA content id, one content per country combination, set by the backend
		public string CurrentLTAName;              // LTA name, fetched via this id
		public long StartTimestamp;                // the waterfall begins when the first LTA content periode is met, i.e. lta.startTimestamp
		public long StartTimestampActual;          // the time when the play first enters Building Stage
		public long EndTimestamp;                  // the LTA period end time, before that milstone expires the state is inprogress or claim pending, after that the state becomes locked and/or expired
		public int LTATokenTargetBase = 1000;   // the base number of LTA tokens that can collect by the waterfall to build milestones
		public int LTATokenTarget = 1400;       // the final number of LTA tokens that can collect by the waterfall to build milestones, base number adjusted by a factor
		public int StartingLevel;                  // the user level when the LTA progress was created
		public string BoostId;                     // the boostId that gets applied when the milestone is built
		public int BoostActiveDurationSec;       // base duration of the boost in seconds
		public List<LTAMilestoneProgress> MilestoneProgress; // progress of each milestone of this LTA
		public string RewardDeco;                  // the final deco reward
		public string FTUEOutro;                   // the ftue outro specific to this LTA

		#endregion


		//-------------------------------------------------------------------------
		#region "Constructor"

		public WaterfallLTA(WaterfallManager manager)
		{
			_Manager = manager;

			// Everything below runs only when the manager already holds LTA data; otherwise the
			// fields keep their defaults and MilestoneProgress stays null, so NumMilestones and
			// the other list-based members cannot be used until RestoreFromBlobData fills it.
			if (_Manager.CurrentLTAData != null)
			{
				CurrentLTAId = _Manager.CurrentLTAData.id;
				CurrentLTAName = _Manager.CurrentLTAData.name;
				StartTimestamp = _Manager.CurrentLTAData.StartTimestampEvaluated;
				// The actual start is the server time when this object is built, not the content
				// start, so milestone 1's premium window counts from the player's own entry.
				StartTimestampActual = NetStatus.ServerTime;
				EndTimestamp = _Manager.CurrentLTAData.EndTimestampEvaluated;
				StartingLevel = SVLevelManager.Instance.Level;
				BoostId = _Manager.CurrentLTAData.boostId;
				BoostActiveDurationSec = _Manager.CurrentLTAData.boostActiveDurationSec;
				RewardDeco = _Manager.CurrentLTAData.rewardDeco;
				FTUEOutro = _Manager.CurrentLTAData.FTUEOutro;

				MilestoneProgress = new List<LTAMilestoneProgress>();

				// The final token target comes from tuning, clamped by the milestone caps
				ProtoWaterfallTuning finalLTATuning = WaterfallManager.Instance.WaterfallData.tuning.GetOrDefault<ProtoWaterfallTuning>("Waterfall_01_FinalLTA", null);
				int milestoneMinCap = _Manager.GetSettingsValueOrDefault<int>("MilestoneMinCap", 0);
				int milestoneMaxCap = _Manager.GetSettingsValueOrDefault<int>("MilestoneMaxCap", 50000);
				// The tuning result is clamped to the settings caps (0 and 50000 by default), so a
				// tuned value of 60000 is stored as 50000; the field initializer of 1400 survives
				// this path only when the tuning entry is missing.
				if (finalLTATuning != null)
					LTATokenTarget = Mathf.Clamp(ProtoExpressionExtensions.EvaluateOrDefault(finalLTATuning.expressionValue, 0), milestoneMinCap, milestoneMaxCap);

				foreach (ProtoWaterfallLTAMilestone milestoneData in _Manager.CurrentLTAData.milestoneData)
				{
					LTAMilestoneProgress mp = new LTAMilestoneProgress();
					mp.DurationSec = milestoneData.durationSec;
					mp.BasicBoostActiveDurationSec = milestoneData.basicBoostActiveDurationSec;
					mp.PremiumBoostActiveDurationSec = milestoneData.premiumBoostActiveDurationSec;

					MilestoneProgress.Add(mp);
				}

				// State evaluation must follow the list fill, because it reads durations and
				// finish times of every milestone and also reschedules the reminders.
				UpdateMilestoneStates();
			}
		}

		#endregion


		//-------------------------------------------------------------------------
		#region "Public API & Events"

		public event Action<int, int, bool> OnLTATokeCountChangedEvent;

		private void RaiseLTATokeCountChanged(int currentLTATokenCount, int delta, bool newMilestoneUnlocked)
		{
			if (OnLTATokeCountChangedEvent != null)
				OnLTATokeCountChangedEvent(currentLTATokenCount, delta, newMilestoneUnlocked);
		}

		#endregion


		//-------------------------------------------------------------------------
		#region "Public Properties"

		public int LTATokenCount
		{
			get
			{
				return _Manager.LTATokenCount;
			}
		}

		/// <summary>
		/// Milestone ids in the public getters are 1-based; index i of this list is milestone i +
		/// 1.
		/// </summary>
		public int NumMilestones { get { return MilestoneProgress.Count; } }

		public int MilestonesTotalDuration 
		{ 
			get 
			{
				int total = 0;

				foreach (LTAMilestoneProgress mp in MilestoneProgress)
				{
					total += mp.DurationSec;
				}

				return total;
			}
		}

		public int BoostDurationBase 
		{
			get 
			{
				return BoostActiveDurationSec;
			}
		}

		public int BoostDurationBasic 
		{ 
			get
			{
				int totalBoostDurationBasic = 0;

				foreach (LTAMilestoneProgress mp in MilestoneProgress)
				{
					if (mp.State == LTAMilestoneStates.Basic)
						totalBoostDurationBasic += mp.BasicBoostActiveDurationSec;
				}

				return totalBoostDurationBasic;
			}
		}

		public int BoostDurationPremium 
		{ 
			get
			{
				int totalBoostDurationBasic = 0;

				foreach (LTAMilestoneProgress mp in MilestoneProgress)
				{
					if (mp.State == LTAMilestoneStates.Premium)
						totalBoostDurationBasic += mp.PremiumBoostActiveDurationSec;
				}

				return totalBoostDurationBasic;
			}
		}

		// The total time claiming will add time for all the milestones of this LTA
		public int BoostDuration 
		{
			get
			{
				// Base time always counts; each milestone adds only its basic or premium share
				// according to its state, and locked or in-progress milestones add nothing.
				return BoostDurationBase + BoostDurationBasic + BoostDurationPremium;
			}
		}

		// In each LTA, we have a number of milestones, this would be an ID for the current milestone --
		// if it would return MilestoneProgress.Count or larger then all milestone are finished(things) and all are claimed(rewards)
		public int CurrentMilestone
		{
			get
			{
				// The first unfinished milestone is the current one, so with three milestones and
				// only the first finished this returns 2; when all are finished it returns
				// NumMilestones, not NumMilestones + 1.
				for (int i = 0; i < NumMilestones; ++i) 
				{
					if (MilestoneProgress [i].FinishedTimestamp <= 0)
					{
						return i + 1;
					}
				}

				return NumMilestones;
			}
		}

		// The Lighthouse will auto switch to the next milestone when the player earned enough LTA tokens.
		// Based on current milestone ID and the user token count, check the next milestone's token target and return it
		public int LTATokenTargetForNextMilestone
		{
			get
			{
				int nextToken = 0;

				// The next milestone to reach is the first unfinished one, which CurrentMilestone
				// already gives as a 1-based id (the last one once all are finished); 0 only when
				// there are no milestones.
				if (NumMilestones > 0)
				{
					int nextMilestone = CurrentMilestone;

					nextToken = GetLTATokenTargetUptoMilestone(nextMilestone);
				}

				return nextToken;
			}
		}

		public int GetMilestoneDurationSec(int milestone)  // NOTE: id starts with 1
		{
			if (milestone < 1 || milestone > NumMilestones)
				return 0;

			return MilestoneProgress[milestone - 1].DurationSec;	
		}
		
		public int GetBasicBoostDurationForMilestone(int milestone)  // NOTE: id starts with 1
		{
			if (milestone < 1 || milestone > NumMilestones)
				return 0;
			
			return MilestoneProgress[milestone - 1].BasicBoostActiveDurationSec;
		}

		public int GetPremiumBoostDurationForMilestone(int milestone)  // NOTE: id starts with 1
		{
			if (milestone < 1 || milestone > NumMilestones)
				return 0;
			
			return MilestoneProgress[milestone - 1].PremiumBoostActiveDurationSec;
		}


		public int GetLTATokenTargetForMilestone(int milestone)
		{
			if (milestone < 1 || milestone > NumMilestones)
				return 0;

			// Milestone duration / total duration of milestones * LTATokenTarget
			int milestoneDurationSec = GetMilestoneDurationSec(milestone);
			// Example: durations 2, 3 and 5 days with target 1400 give milestone 2 a share of 0.3,
			// so 420 tokens before rounding to a multiple of 5. A zero total duration divides by
			// zero in float; the clamp bounds the result.
			float percentageOfTotal = Mathf.Clamp((float)milestoneDurationSec / (float)MilestonesTotalDuration, 0.0f, 1.0f);
			return WaterfallManager.mRound(LTATokenTarget * percentageOfTotal, 5);
		}

		public int GetLTATokenTargetUptoMilestone(int milestone)
		{
			if (milestone < 1 || milestone > NumMilestones)
				return 0;

			// Milestone durations from this milestone to milestone 1 / total duration of milestones * LTATokenTarget
			int cumulatedMilestoneDurationSec = 0;
			// Targets are cumulative: with the same durations milestone 2 needs 0.5 × 1400 = 700
			// tokens in all, and the last milestone needs the full target.
			for (int i = 1; i <= milestone; ++i)
			{
				cumulatedMilestoneDurationSec += GetMilestoneDurationSec(i);
			}
			float percentageOfTotal = Mathf.Clamp((float)cumulatedMilestoneDurationSec / (float)MilestonesTotalDuration, 0.0f, 1.0f);
			return WaterfallManager.mRound(LTATokenTarget * percentageOfTotal, 5);
		}

		public long GetMilestoneStartTime(int milestone)
		{
			if (milestone < 1 || milestone > NumMilestones)
				return 0;

			// Each milestone starts when the previous one finished; milestone 1 starts at the
			// player's actual start.
			long startTimestamp = milestone == 1 ? StartTimestampActual : MilestoneProgress[milestone - 2].FinishedTimestamp;

			// If the previous milestone is not finished yet, use the current time
			if (startTimestamp <= 0)
				startTimestamp = NetStatus.ServerTime;

			return startTimestamp;
		}

		public long GetMilestoneEndTime(int milestone)
		{
			if (milestone < 1 || milestone > NumMilestones)
				return 0;

			long startTimestampOfThisMilestone = GetMilestoneStartTime(milestone);
			long endTimestampOfThisMilestone = startTimestampOfThisMilestone + GetMilestoneDurationSec(milestone);

			// Make sure we don't exceed the LTA end time
			endTimestampOfThisMilestone = Math.Min(endTimestampOfThisMilestone, EndTimestamp);

			return endTimestampOfThisMilestone;
		}

		public int GetMilestoneTimeRemaining(int milestone)
		{
			// Goes negative once the end time has passed; an out-of-range id gives 0 minus the
			// server time.
			return (int)(GetMilestoneEndTime(milestone) - NetStatus.ServerTime);
		}

		public bool OnAddLTAToken(int currnetValue, int delta)
		{	
			bool valueChanged = false;
			bool progressFinished = false;

			if (delta != 0)
			{
				// Finish times and states must update before the save request below, so the saved
				// blob holds the new progress.
				progressFinished = OnLTATokenCountChanged ();
				valueChanged = true;

				// Need to manually save blob since we are calling AddLTAToken in many different places
				SVGameManager.RequestSaveUserBlob();

				if (progressFinished)
				{
					int currentMilestone = CurrentMilestone;
					if (MilestoneProgress[currentMilestone - 1].FinishedTimestamp <= 0)
						currentMilestone -= 1;

					// StartTimestamp is the starting time of the first milestone, EndTimestamp is the finish of the last one

					// The current time
					long currentTime = NetStatus.ServerTime;

					// The cutoff timestamp, the end of the milestone duration
					long cutoffTimestamp = GetMilestoneEndTime(currentMilestone);

					// The flag is true when the milestone finished after its window, yet the
					// variant strings below report that case as "normal" and the on-time case as
					// "premium"; analytics consumers depend on this pairing.
					bool isPremium = (currentTime > cutoffTimestamp);
					string boostVariantStr = string.Format("milestone_{0}_{1}", currentMilestone, (isPremium) ? "normal" : "premium");
					StatManager.Instance.TrackCount("reach_milestone", null, "waterfall", CurrentLTAName, boostVariantStr, "building_stage", LTATokenTarget);

					string variantName = string.Format("reach_milestone_{0}_{1}", currentMilestone, (isPremium) ? "normal" : "premium");
					StatManager.Instance.TrackMilestone("waterfall_lighthouse_milestone", variantName);

					// get the boost duration in days
					int boostDurDays = BoostDuration / WaterfallLTAProgress.SECONDS_PER_DAY;
					if (currentMilestone == NumMilestones)
					{
						StatManager.Instance.TrackCount("complete_building", null, "waterfall", CurrentLTAName, boostDurDays.ToString(), "building_stage", LTATokenTarget);

						variantName = "complete_building_boost_" + boostDurDays;
						StatManager.Instance.TrackMilestone("waterfall_" + CurrentLTAName + "_milestone", variantName);
					}
				}
			}

			if (delta != 0)
			{
				// Listeners receive the manager's count, not the passed value, and the flag says
				// whether a milestone was newly finished.
				RaiseLTATokeCountChanged(LTATokenCount, delta, progressFinished);
			}

			return valueChanged;
		}

		public bool IsLTATargetReached
		{
			get
			{
				// To make sure it's also not pending claim before ready for Boost
				return (LTATokenCount >= LTATokenTarget && !IsPendingUnclaimedMilestone); 
			}
		}

		public bool IsPendingUnclaimedMilestone
		{
			get
			{
				int activeMilestone = CurrentMilestone;

				/* Why MilestoneProgress[CurrentMilestone - 1].State > InProgress ?
				 * 1.While claimed last milestone(1), milestone(1) state becomes Locked, milestone(2) beco mes Locked.
				 * 2.Refresh game. Milestone(1) state -> InProgress & FinishTimeStamp = 0 Claim Status -> InProgress
				 * 3.Check if it's unclaimed in Lighthouse, but count reference points to nothing(-1).
				 * 4.So we need to check if CurrentMilestone is minus 1(not met) and the state is not claimed.
				 * 5.If true, show Ready Claim Icon.
				 */
				if (MilestoneProgress[activeMilestone - 1].State > LTAMilestoneStates.InProgress 
					&& MilestoneProgress[activeMilestone - 1].Claimed != LTAMilestoneClaimStates.Claimed)
				{
					return true;
				}

				// Also handle the case when you trigger a milestone but haven't claimed it. FinishedTimestamp would be > 0 but the milestone is not yet claimed
				int prevMilestone = activeMilestone - 1;
				// Milestone 1 has no previous milestone, so only the current one's state decides
				// it.
				return prevMilestone > 0 && MilestoneProgress[prevMilestone - 1].Claimed != LTAMilestoneClaimStates.Claimed;
			}
		}

		public bool IsPendingReadyToClaimMilestone
		{
			get
			{
				int activeMilestone = CurrentMilestone;

				if (MilestoneProgress[activeMilestone - 1].State > LTAMilestoneStates.InProgress 
					&& MilestoneProgress[activeMilestone - 1].Claimed == LTAMilestoneClaimStates.ReadyToClaim)
				{
					return true;
				}

				// Also handle the case when you trigger a milestone but haven't claimed it. FinishedTimestamp would be > 0 but the milestone is not yet claimed
				int prevMilestone = activeMilestone - 1;
				return (prevMilestone > 0 && MilestoneProgress[prevMilestone - 1].Claimed == LTAMilestoneClaimStates.ReadyToClaim);
			}
		}

		private bool OnLTATokenCountChanged()
		{
			if (NumMilestones <= 0)
				return false;

			// No LTA progress updates while boost is running
			if (_Manager.IsBoostActive)
				return false;

			int maxFinishedMilestone = NumMilestones;  // we can have up to this milestone at its final state
			bool changed = false;
			bool milestoneProgressed = false;

			// Determine how many milestones to advance depending upon our token count
			for (int i = 1; i <= NumMilestones; ++i)
			{
				int token = GetLTATokenTargetUptoMilestone(i);

				// The first milestone whose cumulative target is not met bounds the finished
				// range; if every target is met all milestones count as finished.
				if (LTATokenCount < token) 
				{
					maxFinishedMilestone = i - 1;
					break;
				}
			}

			// Mark [attained] milestones finished now if they were previously in progress
			for (int i = 1; i <= maxFinishedMilestone; ++i) 
			{
				if (MilestoneProgress [i - 1].FinishedTimestamp <= 0) 
				{
					// The finish time is stamped only once; later token gains keep the original
					// time, which decides premium versus basic.
					MilestoneProgress [i - 1].FinishedTimestamp = NetStatus.ServerTime;

					changed = true;
					milestoneProgressed = true;
				}
			}

			// Mark [not attained] milestones from finished to incomplete if they were previously finished -- this should only happen in dev
			for (int i = maxFinishedMilestone + 1; i <= NumMilestones; ++i) 
			{
				if (MilestoneProgress [i - 1].FinishedTimestamp > 0)
				{
					changed = true;
				}

				// Since we don't call UpdateMilestoneStates() in this function,
				// we need to directly update and save the status into blob.
				// The change in timestamp is put outside the block to make sure
				// milestone state would be updated every time the Lighthouse got loaded.
				MilestoneProgress [i - 1].FinishedTimestamp = 0;
				MilestoneProgress [i - 1].Claimed = LTAMilestoneClaimStates.NotClaimed;
			}

			// If the state changed, update the states and persist the data
			if (changed)
			{
				UpdateMilestoneStates ();
			}

			return milestoneProgressed;
		}

		public void UpdateMilestoneClaimState(LTAMilestoneClaimStates newClaimState)
		{	
			int currentMilestone = CurrentMilestone;
			long milestoneStart = StartTimestamp;
			// Claim states only move forward: a milestone already further along is never lowered,
			// and unfinished milestones are left alone.
			for (int i = 0; i < MilestoneProgress.Count; ++i)
			{
				LTAMilestoneProgress progress = MilestoneProgress [i];

				// Skip progressed milestones [received boosts] of the previous LTA
				if ((progress.FinishedTimestamp > 0) && (progress.Claimed < newClaimState))
				{
					progress.Claimed = newClaimState;
				}
			}

			// Need to manually save blob since we are calling AddLTAToken in many different places
			SVGameManager.RequestSaveUserBlob ();
		}

		public bool TryConsumeLTATokensAndActivateBoost()
		{
			bool consumed = false;

			if (IsLTATargetReached && !_Manager.IsBoostActive)
			{
				// Reset tokens, start new upkeep phase.
				_Manager.ActivateBoost();
				// The boost is activated before the state change and before the tokens are spent;
				// while it runs, OnLTATokenCountChanged ignores the negative change, so finished
				// milestones are not reset by this spend.
				_Manager.Machine.Trigger (WaterfallTrigger.LTAUpkeep);

				// Consume tokens
				_Manager.AddLTAToken (-LTATokenTarget);

				consumed = true;
			}

			return consumed;
		}

		#endregion

		//-------------------------------------------------------------------------
		#region "Private API"

		private void UpdateMilestoneStates()
		{
			int activeMilestone = CurrentMilestone;

			long milestoneStart = StartTimestampActual;

			for (int i = 1; i <= MilestoneProgress.Count; ++i) {
				LTAMilestoneProgress progress = MilestoneProgress[i - 1];

				if (progress.FinishedTimestamp > 0) {
					//Premium milestone if FinishedTimestamp < start_timestamp of milestone + duration
					if(progress.FinishedTimestamp - milestoneStart < GetMilestoneDurationSec(i))
						progress.State =  LTAMilestoneStates.Premium;
					else
						progress.State = LTAMilestoneStates.Basic;
				}
				else if (i == activeMilestone) {
					progress.State = LTAMilestoneStates.InProgress;
				}
				else {
					progress.State = LTAMilestoneStates.Locked;
				}

				// An unfinished milestone sets the next start to 0, but later milestones then
				// cannot be finished, so that start is never read.
				milestoneStart = progress.FinishedTimestamp;
			}

			ScheduleMilestoneNotif();
		}


		private void ScheduleMilestoneNotif()
		{

			// Reminders are always cleared first, so a finished or locked milestone leaves no
			// stale notifications.
			UnscheduleMilestoneNotif();

			if (CurrentMilestone >= 1 && CurrentMilestone <= NumMilestones && MilestoneProgress[CurrentMilestone-1].State == LTAMilestoneStates.InProgress)
			{
				//notif for two days left
				long milestoneEndTime = GetMilestoneEndTime(CurrentMilestone);
				long twoDaysLeftStartTime = milestoneEndTime - 172800;		// secs in 2 days
				// 172800 seconds is two days, so this is four days before the end; each reminder
				// is scheduled only while its time is still ahead.
				long fourDaysLeftStartTime = milestoneEndTime - (2 * 172800);
				long fiveDaysLeftStartTime = milestoneEndTime - 432000;		// secs in 5 days

				long currentTime = NetStatus.ServerTime;
				
				if (currentTime < twoDaysLeftStartTime)
				{
					Dictionary<string,object> twoDaysLeftVars = new Dictionary<string, object> () { {"days", 2}, {"lta_name", _Manager.LTAName}};
					_Manager.ScheduleLocalNotif("waterfall_premium_milestone_2_days_left", "Waterfall_Premium_Milestone_Days_Left", twoDaysLeftStartTime, twoDaysLeftVars);
				}

				//notif for four days left
				if (currentTime < fourDaysLeftStartTime)
				{
					Dictionary<string,object> fourDaysLeftVars = new Dictionary<string, object> () { {"days", 4}, {"lta_name", _Manager.LTAName}};
					_Manager.ScheduleLocalNotif("waterfall_premium_milestone_4_days_left", "Waterfall_Premium_Milestone_Days_Left", fourDaysLeftStartTime, fourDaysLeftVars);
				}

				//notif for five days left
				if (currentTime < fiveDaysLeftStartTime)
				{
					Dictionary<string,object> fiveDaysLeftVars = new Dictionary<string, object> () { {"days", 5}, {"lta_name", _Manager.LTAName}};
					_Manager.ScheduleLocalNotif("waterfall_premium_milestone_5_days_left", "Waterfall_Premium_Milestone_Days_Left", fiveDaysLeftStartTime, fiveDaysLeftVars);
				}
			}
		}

		private void UnscheduleMilestoneNotif()
		{
			_Manager.UnscheduleLocalNotif("waterfall_premium_milestone_2_days_left");
			_Manager.UnscheduleLocalNotif("waterfall_premium_milestone_4_days_left");
			_Manager.UnscheduleLocalNotif("waterfall_premium_milestone_5_days_left");
		}

		#endregion


		//-------------------------------------------------------------------------
		#region "Blob saving"

		public BlobSaveDictionary GetBlobDataToSave()
		{
			BlobSaveDictionary blobLTA = new BlobSaveDictionary();

			blobLTA.Add(kCurrentLTAId, CurrentLTAId);
			blobLTA.Add(kCurrentLTAName, CurrentLTAName);
			blobLTA.Add(kStartTimestamp, StartTimestamp);
			blobLTA.Add(kStartTimestampActual, StartTimestampActual);
			blobLTA.Add(kEndTimestamp, EndTimestamp);
			blobLTA.Add(kStartingLevel, StartingLevel);
			blobLTA.Add(kBoostId, BoostId);
			blobLTA.Add(kBoostDuration, BoostActiveDurationSec);
			blobLTA.Add(kLTATokenTargetBase, LTATokenTargetBase);
			blobLTA.Add(kLTATokenTarget, LTATokenTarget);
			blobLTA.Add(kRewardDeco, RewardDeco);
			blobLTA.Add(kFTUEOutro, FTUEOutro);

			// An empty list writes no key; on restore a missing list leaves MilestoneProgress
			// empty and skips the state update.
			if (MilestoneProgress.Count > 0)
			{
				BlobSaveList blobMilestoneProgress = new BlobSaveList ();

				foreach (LTAMilestoneProgress mp in MilestoneProgress)
				{
					BlobSaveDictionary blobMileStoneProgress = mp.GetBlobDataToSave ();

					blobMilestoneProgress.Add(blobMileStoneProgress);
				}

				blobLTA.Add(kMilestoneProgress, blobMilestoneProgress);
			}

			return blobLTA;
		}

		public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
		{
			if (membersAndValues != null )
			{
				CurrentLTAId = membersAndValues.GetOrDefault(kCurrentLTAId, string.Empty);
				CurrentLTAName = membersAndValues.GetOrDefault(kCurrentLTAName, string.Empty);
				// The casts assume the stored value boxes the same type as the default; a boxed
				// int under a long cast throws.
				StartTimestamp = (long)membersAndValues.GetOrDefault(kStartTimestamp, 0);
				StartTimestampActual = (long)membersAndValues.GetOrDefault(kStartTimestampActual, 0);
				EndTimestamp = (long)membersAndValues.GetOrDefault(kEndTimestamp, 0);
				StartingLevel = (int)membersAndValues.GetOrDefault(kStartingLevel, 0);
				BoostId = membersAndValues.GetOrDefault(kBoostId, string.Empty);
				BoostActiveDurationSec = (int)membersAndValues.GetOrDefault(kBoostDuration, 0);
				LTATokenTargetBase = (int)membersAndValues.GetOrDefault(kLTATokenTargetBase, 0);
				LTATokenTarget = (int)membersAndValues.GetOrDefault(kLTATokenTarget, LTATokenTarget);
				RewardDeco = membersAndValues.GetOrDefault(kRewardDeco, string.Empty);
				FTUEOutro = membersAndValues.GetOrDefault(kFTUEOutro, string.Empty);

				MilestoneProgress = new List<LTAMilestoneProgress> ();
				List<object> blobMilestoneProgress = membersAndValues.GetList<object> (kMilestoneProgress);

				if (blobMilestoneProgress != null && blobMilestoneProgress.Count > 0)
				{
					foreach (object mpObj in blobMilestoneProgress)
					{
						// Entries that are not dictionaries become null, and each still adds a
						// milestone restored from null.
						Dictionary<string, object> mpDict = mpObj is Dictionary<string, object> ? mpObj as Dictionary<string, object> : null;

						LTAMilestoneProgress mp = new LTAMilestoneProgress ();
						mp.RestoreFromBlobData (mpDict);

						MilestoneProgress.Add (mp);
					}

					UpdateMilestoneStates ();
				}
			}
		}

		#endregion
	}	// class WaterfallLTA

};	// namespace Game.Waterfall
