/*
 * Drives the league promotion dialog shown for a cruise. Initialize picks the current cruise, or
 * the last one when none is current, and caches whether the cruise DAO is finalized. The league
 * getters use that flag to choose between the cruise's current league and its next league.
 * TopLimit, BottomLimit and CanDemote turn the promote and demote ranks into display limits.
 * Promotion rewards come from the manager, and CloseDialog closes the dialog and raises the static
 * OnDialogClosed event.
 */
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using Legacy.Wellezo.Vendor;
using System.Collections.Generic;

public class CruiseShipRewardsPhase4ViewModel : CruiseShipViewModelBase
{
    private CruiseShipContext _context;
    private CruiseShip _availableCruise;
    private bool _isFinalized;
    private List<BaseReward> _rewards;

    public CruiseShipRewardsPhase4ViewModel()
        : base()
    {
        
    }

    public static event System.Action OnDialogClosed;

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
        _context = CruiseShipManager.Instance.MyContext;
        // Cached once here; every finalized check in the getters reads this snapshot.
        _isFinalized = CruiseShipManager.Instance.MyCruiseShipDAO.isFinalized;

        if (_context != null)
        {
            // The current cruise is preferred, with the last cruise as the fallback. With no
            // context, _availableCruise stays null and the league getters return their defaults.
            if (_context.CurrentCruise == null)
            {
                _availableCruise = _context.LastCruise;
            }
            else
            {
                _availableCruise = _context.CurrentCruise;
            }
        }
    }

    public void Awake()
    {
        // Awake drives Initialize itself, with no parent and null models.
        Initialize(null, null);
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

    public string LeaguePromotionState
    {
        get
        {
            if (_availableCruise != null)
            {
                // The promotion state string also forms the second half of StatsClassValue.
                return _availableCruise.getLeaguePromotionState();
            }
            else
            {
                return null;
            }
        }
    }

    public string NextLeagueIcon
    {
        get
        {
            // The finalized branches read the current league only when a cruise was found;
            // otherwise the default value is returned.
            if (_isFinalized == true && _availableCruise != null)
            {
                return _availableCruise.getCurrentLeague().leagueIcon;
            }
            else if (_availableCruise != null)
            {
                return _availableCruise.getNextLeague().leagueIcon;
            }

            return null;
        }
    }

    public int NextLeagueLevel
    {
        get
        {
            if (_isFinalized == true && _availableCruise != null)
            {
                return _availableCruise.getCurrentLeague().leagueLevel;
            }
            else if (_availableCruise != null)
            {
                return _availableCruise.getNextLeague().leagueLevel;
            }

            return 0;
        }
    }

    public string NextLeagueName
    {
        get
        {
            if (_isFinalized == true && _availableCruise != null)
            {
                return _availableCruise.getLeagueIdentifierName();
            }
            else if (_availableCruise != null)
            {
                return _availableCruise.getLeagueIdentifierName(_availableCruise.getNextLeague().id);
            }

            return null;
        }
    }

    /// <summary>
    /// Returns the cruise's promote rank unchanged, or 0 with no cruise.
    /// </summary>
    public int TopLimit
    {
        get
        {
            if (_availableCruise != null)
            {
                return _availableCruise.getPromoteRank();
            }
            else
            {
                return 0;
            }
        }
    }

    public int BottomLimit
    {
        get
        {
            if (_availableCruise != null)
            {
                if (_availableCruise.getDemoteRank() != 0)
                {
                    // Turns the demote rank into a rank counted from 15; for example, a demote
                    // rank of 3 gives 15 - 3 + 1 = 13. A demote rank of 0 gives 0.
                    return 15 - _availableCruise.getDemoteRank() + 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// True exactly when BottomLimit is positive. A demote rank of 0, or of 16 or more, gives a
    /// limit of 0 or below and so reads false.
    /// </summary>
    public bool CanDemote
    {
        get
        {
            if (BottomLimit > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }

    public string NextLeagueCode
    {
        get
        {
            if (_isFinalized == true && _availableCruise != null)
            {
                return _availableCruise.getLeagueIdentifierCode();
            }
            else if (_availableCruise != null)
            {
                return _availableCruise.getLeagueIdentifierCode(_availableCruise.getNextLeague().id);
            }

            return null;

        }
    }

    public string StatsClassValue
    {
        get
        {
            // Joins the code and the state with an underscore. C# concatenation turns null parts
            // into empty text, so with no cruise the result is "_".
            return NextLeagueCode + "_" + LeaguePromotionState;
        }
    }

    public bool isDiamond
    {
        get
        {
            if (_isFinalized == true && _availableCruise != null)
            {
                // Compares the category's ToString with the invariant string form of the Diamond
                // league group; current league when finalized, otherwise next league.
                return (_availableCruise.getCurrentLeague().leagueCategory.ToString() == WellezoConvert.ToStringInvariant(CruiseShip.LeagueGroups.Diamond));
            }
            else if (_availableCruise != null)
            {
                return (_availableCruise.getNextLeague().leagueCategory.ToString() == WellezoConvert.ToStringInvariant(CruiseShip.LeagueGroups.Diamond));
            }

            return false;
        }
    }

    public BaseReward[] LeaguePromoteRewards
    {
        get
        {
            // Returns a new array copied from the manager's promotion rewards on each read.
            return CruiseShipManager.Instance.LeaguePromotionRewards.ToArray();
        }
    }
}
