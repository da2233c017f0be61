/*
 * Binds one contributor row. Initialize takes a leaderboard entry as the first model and, when the
 * entry has no friend data yet, asks it to attach its friend helper. The getters then derive name,
 * local-player flag, displayed rank and score from that entry, falling back to empty or zero
 * values without it.
 */
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using UnityEngine;

public class CruiseShipTopContributorViewModel : ViewModelBase
{
    private LeaderboardPlayerData _contributor;

    public CruiseShipTopContributorViewModel()
    {

    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        // The entry is captured before base.Initialize runs. A first model of another type leaves
        // _contributor null.
        if (models != null && models.Length > 0)
        {
            _contributor = models[0] as LeaderboardPlayerData;
        }

        base.Initialize(parent, models);

        // SetFriendHelper is called only when FriendData is still null, so an entry that already
        // has friend data is left as it is.
        if (_contributor != null && _contributor.FriendData == null)
        {
            _contributor.SetFriendHelper();
        }
    }

    public Friend Friend
    {
        get
        {
            if (_contributor == null)
            {
                return null;
            }

            return _contributor.FriendData;
        }
    }

    public bool Me
    {
        get
        {
            if (Friend == null)
            {
                return false;
            }

            // Compares the friend's player id with the local player's id; false when there is no
            // friend data.
            return Friend.PlayerID == SVGameManager.PlayerIDString;
        }
    }

    public string Name
    {
        get
        {
            if (_contributor == null || _contributor.FriendData == null)
            {
                return string.Empty;
            }

            return _contributor.FriendData.FarmName;
        }
    }

    public int GetRank
    {
        get
        {
            if (_contributor == null)
            {
                return 0;
            }

            // The stored rank is zero-based, so rank 0 displays as 1.
            return (int)_contributor.Rank + 1;
        }
    }

    public int GetScore
    {
        get
        {
            if (_contributor == null)
            {
                return 0;
            }

            // The score is narrowed to int for display.
            return (int)_contributor.Score;
        }
    }

    public bool NullFriend
    {
        get
        {
            return Friend == null;
        }
    }
}
