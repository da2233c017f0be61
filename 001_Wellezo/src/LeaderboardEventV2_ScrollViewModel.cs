/*
 * Holds the event context and tier index for one tier row of a leaderboard event scroll view and
 * reports whether that tier has been reached. Initialize runs the base setup first and leaves the
 * context null when fewer than two models are given or the first is not an event context.
 */
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class LeaderboardEventV2_ScrollViewModel : ViewModelBase
{
	private LeaderboardEventV2Manager.EventContext _eventContext = null;
	private int _tierIdx;
	private int tierReached;
	
	private int[] _indices;
	
	
	public LeaderboardEventV2_ScrollViewModel()
		: base()
	{}
	
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		if (models.Length < 2 || !(models[0] is LeaderboardEventV2Manager.EventContext))
		{
			return;
		}
		
		_eventContext = models[0] as LeaderboardEventV2Manager.EventContext;
		_tierIdx = (int)models[1];
	}
	
	public LeaderboardEventV2Manager.EventContext getEventContext
	{
		get
		{
			return _eventContext;
		}
	}
	
	public int getTierIdx
	{
		get
		{
			return _tierIdx;
		}
	}
	
	public int[] getRewardSlotIdx
	{
		get
		{
			return _indices;
		}
	}
	
	public bool isTiernotlocked
	{
		get
		{
			if (_eventContext == null)
			{
				return false;
			}
			
			// The attained tier is read again on every get and stored in tierReached.
			tierReached = _eventContext.getTierAttained();
			return (_tierIdx <= tierReached);
		}
	}
}
