/*
 * Supplies the bindings for a cruise guild results dialog. Score, rank, place label and
 * leaderboard lists come from the inherited _cruiseToShow, earned rewards come from the manager,
 * and the banner and opt-in status come from the current alliance. Awake runs Initialize itself
 * and caches whether the cruise DAO is finalized; that flag decides whether NextLeagueName reports
 * the current or the next league. Both CloseDialog and OnDialogClosing raise the static
 * OnDialogClosed event.
 */
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using Legacy.Wellezo.Dravalin.ZLocalization;
using Legacy.Wellezo.Vendor;
using System.Collections.Generic;

public class CruiseShipRewardsPhase3ViewModel : CruiseShipViewModelBase
{
    /// <summary>
    /// Read once in Awake, so later changes to the DAO are not seen by this dialog.
    /// </summary>
    private bool _isFinalized;

    public CruiseShipRewardsPhase3ViewModel()
        : base()
    {

    }

    public static event System.Action OnDialogClosed;

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
    }

    public void Awake()
    {
        // Awake drives Initialize itself, with no parent and null models.
        Initialize(null, null);
        _isFinalized = CruiseShipManager.Instance.MyCruiseShipDAO.isFinalized;
    }

    /// <summary>
    /// This only raises the event; unlike CloseDialog, it does not close the dialog.
    /// </summary>
    public void OnDialogClosing()
    {
        if (OnDialogClosed != null)
        {
            OnDialogClosed();
        }
    }

    public void CloseDialog()
    {
        SVUIManager.Instance.CloseDialog(gameObject);

        if (OnDialogClosed != null)
        {
            OnDialogClosed();
        }
    }

    public bool True
    {
        get { return true; }
    }

    public string GuildIcon
    {
        get
        {
            if (AllianceManager.CurrentAlliance == null)
            {
                return string.Empty;
            }
            return AllianceManager.CurrentAlliance.BannerIcon;
        }
    }

    public string PlaceProperty
    {
        get
        {
            // Builds the localization key from the one-based Rank; for example, Rank 2 gives
            // Place_2.
            return "Place_" + Rank;
        }
    }

    public string PlacePropertyLocalized
    {
        get
        {
            return ZLoc.T2("Dialogs", PlaceProperty);
        }
    }

    public bool HasScoreGreaterThanZero
    {
        get
        {
            return Score > 0;
        }
    }

    public int Score
    {
        get
        {
            if (_cruiseToShow == null || _cruiseToShow.GuildLeaderboard == null)
            {
                return 0;
            }
            // The leaderboard score is narrowed to int for display.
            return (int)_cruiseToShow.GuildLeaderboard.TargetPlayerScore;
        }
    }

    public int Rank
    {
        get
        {
            // With no cruise or no guild leaderboard, the dialog shows first place and, in
            // NumGuildsInLeaderboard, a leaderboard of one.
            if (_cruiseToShow == null || _cruiseToShow.GuildLeaderboard == null)
            {
                return 1;
            }

            // The stored rank is zero-based, and adding 1 gives the displayed place; a stored 0
            // shows as 1.
            return (int)(_cruiseToShow.GuildLeaderboard.TargetPlayerData.Rank + 1);
        }
    }

    public int NumGuildsInLeaderboard
    {
        get
        {
            if (_cruiseToShow == null || _cruiseToShow.GuildLeaderboard == null)
            {
                return 1;
            }

            return _cruiseToShow.GuildLeaderboard.Scores.Count;
        }
    }

    public Dictionary<string, int> LeaderboardRewardsDict
    {
        get
        {
            List<IGrantableReward> rewardsEarned = CruiseShipManager.Instance.LeaderboardRewardsEarned;

            // A new dictionary is built on each read, keyed by ItemId. Dictionary.Add throws on a
            // repeated key, so each earned reward must carry a distinct ItemId.
            Dictionary<string, int> leaderboardRewards = new Dictionary<string, int>(0);
            if (rewardsEarned != null)
            {
                foreach (IGrantableReward notitemReward in rewardsEarned)
                {
                    leaderboardRewards.Add(notitemReward.ItemId, notitemReward.Quantity);
                }
            }

            return leaderboardRewards;
        }
    }

    public bool PlacedInTopThree
    {
        get
        {
            if(_cruiseToShow == null)
            {
                return false;
            }
            return _cruiseToShow.PlacedInTopThreeGuildLeaderboard;
        }
    }

    public List<LeaderboardPlayerData> AllInGuildLeaderboard
    {
        get
        {
            if (_cruiseToShow == null)
            {
                return null;
            }
            return _cruiseToShow.PlayerAndTopThreeGuildLeaderboard;
        }
    }
    
    public List<LeaderboardPlayerData> TopThreeLeaderboardGuildData
    {
        get
        {
            if(_cruiseToShow == null)
            {
                return null;
            }
            return _cruiseToShow.TopThreeInPodiumGuildLeaderboard;
        }
    }

    public string NextLeagueName
    {
        get
        {
            // When finalized, the code of the current league is returned; otherwise, the code for
            // the next league's id.
            if (_isFinalized == true)
            {
                return _cruiseToShow.getLeagueIdentifierCode();
            }
            else if (_cruiseToShow != null)
            {
                return _cruiseToShow.getLeagueIdentifierCode(_cruiseToShow.getNextLeague().id);
            }

            return null;
        }
    }

    public bool IsPlayerOptedIn
    {
        get
        {
            // Returns false when the player has no alliance or the alliance has no local player
            // entry.
            if (AllianceManager.CurrentAlliance != null && AllianceManager.CurrentAlliance.LocalPlayer != null)
            {
                return AllianceManager.CurrentAlliance.LocalPlayer.CruiseOptedIn;
            }

            return false;
        }
    }
}
