/*
 * Exposes a weekly challenge tournament's reward reels and drop-rate link. Initialize accepts
 * exactly one tournament context model and stores it before calling base initialization and
 * refreshing all properties. With any other input nothing is set up, so the reel members, which
 * read _tournament.Reels, need a successful Initialize first.
 */
using Com.Cymetec.ClientFramework;
using Com.Cymetec.ClientFramework.UI;
using UnityEngine;
using Wellezo.Dravalin.Log;

public class WCTournament_BuffsViewModel : ViewModelBase
{
	private WeeklyChallengeEventV2Manager.WeeklyChallengeTournamentContext _tournament;

	public WCTournament_BuffsViewModel() 
	{}

	public override void Initialize(ViewModelBase parent, params object[] models) 
	{
		if (models.Length != 1 
			|| !(models[0] is WeeklyChallengeEventV2Manager.WeeklyChallengeTournamentContext))
		{
			return;
		}

		_tournament = models[0] as WeeklyChallengeEventV2Manager.WeeklyChallengeTournamentContext;
		base.Initialize(parent, models);
		NotifyAllPropertiesChanged(); 
	}

	/// <summary>
	/// Finds the index of the given reel, then returns the offset to the first reel holding id as a
	/// free spin. For example, a reel at index 2 and a match at index 0 give -2. Returns 0 when the
	/// reel is absent or nothing matches.
	/// </summary>
	public int GetRelativeFreeSpinIndex(string id, RewardReel reel) 
	{
		int reelIndex = -1;
		for(int i=0; i < _tournament.Reels.Length; ++i) {
			if (_tournament.Reels[i] == reel) {
				reelIndex = i;
				break;
			}
		}

		if (reelIndex >= 0) {
			for(int i=0; i < _tournament.Reels.Length; ++i) {
				if (reelIndex >= 0 && _tournament.Reels[i].IsItemFreeSpin(id)){
					return i - reelIndex;
				}
			}
		}

		return 0;
	}

	public bool IsItemFreeSpin(string id) 
	{
		for(int i=0; i < _tournament.Reels.Length; ++i) {
			if (_tournament.Reels[i].IsItemFreeSpin(id)){
				return true;
			}
		}
		return false;
	}

	public RewardReel[] GetReels
	{
		get
		{
			return _tournament.Reels;
		}
	}

	public bool dropRateOn {
		get {
			bool dropRateFlag = false;
			// False when no manager instance exists or its feature is off.
			if (LootBoxDropRatesManager.Instance && LootBoxDropRatesManager.Instance.isFeatureOn()){
				dropRateFlag = true;
			}
			return dropRateFlag;
		}
	}

	public void onDropRatesClick() {
		LootBoxDropRatesManager.Instance.openUrlForKey("WRRBoostDropRates");
	}

}
