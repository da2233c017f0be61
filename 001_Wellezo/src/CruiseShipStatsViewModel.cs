/*
 * Feeds a stats dialog with two tabs. One is a club list built from the current cruise's excursion
 * scores and sorted by orders completed; the other is the player's own excursion order history
 * from the manager context. The tab handlers set the flag and notify ShowPersonalStats so the
 * binding switches views.
 */
using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;

public class CruiseShipStatsViewModel : ViewModelBase
{
    /// <summary>
    /// Starts on the personal tab.
    /// </summary>
    private bool _showPesonalStats = true;

    public CruiseShipStatsViewModel()
    {

    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
    }

    public List<CruiseShipActiveMemberModel> ClubMembers
    {
        get
        {
            List<CruiseShipActiveMemberModel> members = new List<CruiseShipActiveMemberModel>();
            // Builds a new list on every read; when CurrentCruise
            // is null the list is empty.
            if (CruiseShipManager.Instance.MyContext.CurrentCruise == null)
            {
                return members;
            }
            foreach (LeaderboardPlayerData lideboardPlayerData in CruiseShipManager.Instance.MyContext.CurrentCruise.ExcursionScores)
            {
                CruiseShipActiveMemberModel member = new CruiseShipActiveMemberModel(lideboardPlayerData.PlayerId);
                members.Add(member);
            }
            // Sorts in descending order because the comparison is b minus a: a member with 12
            // orders sorts before one with 5, since 5 - 12 is negative. A null entry is logged and
            // compared as equal.
            members.Sort(delegate(CruiseShipActiveMemberModel a, CruiseShipActiveMemberModel b)
            {
                if(a == null || b == null)
                {
                    CruiseShipManager.Error("One of the items in active guild member list is null! Can't sort.");
                    return 0;
                }
                return b.OrdersCompleted - a.OrdersCompleted;
            });
            return members;
        }
    }

    public List<CruiseShipOrderModel> PersonalOrders
    {
        get
        {
            return CruiseShipManager.Instance.MyContext.ExcursionOrderHistory;
        }
    }

    public bool HasPersonalOrders
    {
        get
        {
            return PersonalOrders.Count > 0;
        }
    }

    public bool ShowPersonalStats
    {
        get
        {
            return _showPesonalStats;
        }
    }

    public void OnPersonalTabSelected()
    {
        ToggleTab(true);
    }
    public void OnClubTabSelected()
    {
        ToggleTab(false);
    }

    private void ToggleTab(bool show)
    {
        _showPesonalStats = show;
        // The notification is raised even when the tab was already selected.
        NotifyPropertyChanged("ShowPersonalStats");
    }
}
