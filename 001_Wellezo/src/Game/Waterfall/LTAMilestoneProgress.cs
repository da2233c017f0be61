/*
 * Holds one milestone's durations, finish timestamp and claim state, and converts them to a keyed
 * save blob and back. The key constants below are shared by both methods, so saving and restoring
 * must use the same keys.
 */
using System.Collections.Generic;


namespace Game.Waterfall 
{
	public class LTAMilestoneProgress
	{
		/// <summary>
		/// Changing a key here makes data saved under the old key restore as zero for that
		/// property.
		/// </summary>
		private const string kDurationSec                 = "DurationSec";
		private const string kBasicBoostActiveDurationSec = "BasicBoostActiveDurationSec";
		private const string kPremiumBoostActiveDurationSec = "PremiumBoostActiveDurationSec";
		private const string kFinishedTimestamp           = "FinishedTimestamp";
		private const string kClaimed                     = "Claimed";
		
		public int DurationSec { get; set; }

		public int BasicBoostActiveDurationSec { get; set; }

		public int PremiumBoostActiveDurationSec { get; set; }

		public long FinishedTimestamp { get; set; }

		/// <summary>
		/// State has no key, so it is neither saved nor restored and keeps whatever value it
		/// already had.
		/// </summary>
		public LTAMilestoneStates State { get; set; }

		public LTAMilestoneClaimStates Claimed { get; set; }

		public BlobSaveDictionary GetBlobDataToSave()
		{
			// Claimed is written as its int value and cast back to the enum on restore.
			return new BlobSaveDictionary(){
				{ kDurationSec, DurationSec },
				{ kBasicBoostActiveDurationSec, BasicBoostActiveDurationSec },
				{ kPremiumBoostActiveDurationSec, PremiumBoostActiveDurationSec },
				{ kFinishedTimestamp, FinishedTimestamp},
				{ kClaimed, (int)Claimed},
			};
		}

		public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
		{
			// A null dictionary leaves every property unchanged, while a missing key sets only
			// that property to zero.
			if(membersAndValues != null)
			{	
				DurationSec = membersAndValues.GetOrDefault(kDurationSec, 0);
				BasicBoostActiveDurationSec = membersAndValues.GetOrDefault(kBasicBoostActiveDurationSec, 0);
				PremiumBoostActiveDurationSec = membersAndValues.GetOrDefault(kPremiumBoostActiveDurationSec, 0);
				FinishedTimestamp = membersAndValues.GetOrDefault(kFinishedTimestamp, 0L);
				Claimed = (LTAMilestoneClaimStates)membersAndValues.GetOrDefault(kClaimed, 0);
			}
		}
	}
}
