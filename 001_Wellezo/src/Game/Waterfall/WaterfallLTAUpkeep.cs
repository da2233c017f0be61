/*
 * Holds the upkeep-stage token target, read from tuning at construction, and reacts to token
 * changes. The token count itself lives in the manager. OnAddLTAToken requests a save, records
 * stats when the target is reached and raises the change event.
 * TryConsumeLTATokensAndActivateBoost activates the boost and subtracts the target through the
 * manager. Only the target is written to and read from the blob.
 */
using System;
using System.Collections.Generic;

using Wellezo.Core.Util;

namespace Game.Waterfall
{
	//-----------------------------------------------------------------------------

	/**
	 * Token target of the upkeep stage that follows the building stage of an LTA.
	 *
	 * @class Game.Waterfall.WaterfallLTAUpkeep
	 */
	public class WaterfallLTAUpkeep
	{
		//-------------------------------------------------------------------------
		#region "Private Members"

		private WaterfallManager _Manager;

		#endregion
			
		//-------------------------------------------------------------------------
		#region "Public Data Members"

		public int LTATokenTarget = 200;

		#endregion


		//-------------------------------------------------------------------------
		#region "Private Constants"

		private const string kLTATokenTarget = "LTATokenTarget";

		#endregion


		//-------------------------------------------------------------------------
		#region "Constructor"

		public WaterfallLTAUpkeep(WaterfallManager manager)
		{
			_Manager = manager;

			// Without current LTA data the tuning is never read, so the target stays at 200.
			if (_Manager.CurrentLTAData != null)
			{
				ProtoWaterfallTuning upkeepTuning = WaterfallManager.Instance.WaterfallData.tuning.GetOrDefault<ProtoWaterfallTuning>("Waterfall_01_Upkeep", null);
				// Unlike the building stage, this target is not clamped by the milestone caps; without
				// the tuning entry it keeps its initializer of 200.
				if (upkeepTuning != null)
					LTATokenTarget = ProtoExpressionExtensions.EvaluateOrDefault(upkeepTuning.expressionValue, 0);
			}
		}

		#endregion


		//-------------------------------------------------------------------------
		#region "Public API"

		public int LTATokenCount
		{
			get
			{
				return _Manager.LTATokenCount;
			}
		}

		/// <summary>
		/// Subscribers get the value passed into OnAddLTAToken and the delta; unlike the building
		/// stage there is no milestone flag.
		/// </summary>
		public event Action<int, int> OnLTATokeCountChangedEvent;

		private void RaiseLTATokeCountChanged(int currentLTATokenCount, int delta)
		{
			if (OnLTATokeCountChangedEvent != null)
				OnLTATokeCountChangedEvent(currentLTATokenCount, delta);
		}

		public void Reset()
		{
			
		}

		/// <summary>
		/// currnetValue is only forwarded to the event; the target check reads the manager's count
		/// instead.
		/// </summary>
		public bool OnAddLTAToken(int currnetValue, int delta)
		{	
			bool valueChanged = false;

			if (delta != 0)
			{
				// Need to manually save blob since we are calling AddLTAToken in many different places
				SVGameManager.RequestSaveUserBlob();

				string boostVariantStr = _Manager.IsBoostActive ? "last_boost_active" : "last_boost_inactive"; 

				// Checked on every nonzero delta, negative ones included, so the reached stats are
				// recorded again on each change while the count stays at or above the target, e.g.
				// count 250, target 200, delta -10.
				if (IsLTATargetReached)
				{
					// Integer division rounds the boost duration down to whole days.
					int days = _Manager.CurrentLTAProgress.BoostDuration / WaterfallLTAProgress.SECONDS_PER_DAY;
					StatManager.Instance.TrackCount("reach_upkeep_target", null, "waterfall", _Manager.CurrentLTAProgress.CurrentLTAName, boostVariantStr, "upkeep_stage", LTATokenTarget);

					string variantName = "reach_target_boost_" + days;
					StatManager.Instance.TrackMilestone("waterfall_" + _Manager.CurrentLTAProgress.CurrentLTAName + "_upkeep", variantName);
				}

				RaiseLTATokeCountChanged(currnetValue, delta);

				valueChanged = true;
			}

			return valueChanged;
		}
			
		public bool IsLTATargetReached
		{
			get
			{
				return LTATokenCount >= LTATokenTarget; 
			}
		}

		public bool TryConsumeLTATokensAndActivateBoost()
		{
			bool consumed = false;

			// Refused while a boost is running, so a reached target is kept until the boost ends;
			// ActivateBoost runs before the tokens are taken.
			if (IsLTATargetReached && !_Manager.IsBoostActive)
			{
				// Reset Boost
				_Manager.ActivateBoost();

				// Consume tokens
				_Manager.AddLTAToken (-LTATokenTarget);

				consumed = true;
			}

			return consumed;
		}

		#endregion


		//-------------------------------------------------------------------------
		#region "Blob saving"

		public BlobSaveDictionary GetBlobDataToSave()
		{
			BlobSaveDictionary blobLTA = new BlobSaveDictionary();
			// Only the target is saved, since the token count belongs to the manager.
			blobLTA.Add(kLTATokenTarget, LTATokenTarget);

			return blobLTA;
		}

		public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
		{
			// A null dictionary leaves the target as it is.
			if (membersAndValues == null)
				return;

			// A missing key keeps the current target.
			LTATokenTarget = (int)membersAndValues.GetOrDefault(kLTATokenTarget, LTATokenTarget);
		}

		#endregion

	}	// class WaterfallLTAUpkeep
};	// namespace Game.Waterfall
