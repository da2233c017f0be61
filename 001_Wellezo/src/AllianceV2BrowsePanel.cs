/*
 * Shows a streaming, scrollable list of alliances and relays clicks on its cards outward. The
 * streaming data manager on the same object requests pages through PerformFetch, which queries
 * AllianceManager.BrowseByKnights with a "*" filter and hands the results back through the
 * manager's callback. PopulateCell binds one alliance to a reused card and wires the card's clicks
 * to this panel's own events. Refresh clears the grid through the manager so the list fills again.
 */
using System;
using System.Collections.Generic;

using Legacy.Wellezo.Dravalin.GuildsV2;

using UnityEngine;

public class AllianceV2BrowsePanel : AllianceV2BasePanel, ISVStreamingScrollPanel
{
    public GameObject ScrollableHitZone;

    public event Action<AllianceInfo> MoreInfoClicked;
    public event AllianceV2JoinAllianceHandler JoinClicked;
    public event AllianceV2ReportAllianceHandler AllianceMoreOptionsClicked;
    public AllianceV2AllianceCard.SortType CurrentSortType;

    /// <summary>
    /// Set before a request and cleared in its callback, so a fetch asked for while one is pending
    /// is dropped, not queued.
    /// </summary>
    private bool performingFetch;

    private void Reset(bool clearGrid = true)
    {
        SVStreamingScrollPanelDataManager manager = gameObject.GetComponent<SVStreamingScrollPanelDataManager>();
        if (manager != null)
        {
            manager.Reset(clearGrid);
        }
    }

    public override void Refresh()
    {
        Reset();
    }

    public virtual void PerformFetch(int fetchOffset, int fetchLimit, SVStreamingScrollPanelDataManager.FetchDataCallback callback)
    {
        if (performingFetch)
            return;

        performingFetch = true;
        AllianceManager.BrowseByKnights("*", fetchOffset, fetchLimit,
             (CallbackArgs result, List<AllianceInfo> list) =>
             {
                 ProcessStreamingPanelResults(result, list, fetchOffset, fetchLimit, callback);
                 // Cleared only after the results are processed, so a fetch started from inside
                 // that processing is still ignored.
                 performingFetch = false;
             });
    }

    public void PopulateCell(GameObject cell, object data)
    {
        AllianceInfo alliance = (AllianceInfo)data;
        AllianceV2AllianceCard card = cell.GetComponent<AllianceV2AllianceCard>();
        card.SetScrollableHitZone(ScrollableHitZone);
        card.CurrentSortType = CurrentSortType;
        card.AllianceInfo = alliance;
        // The join button is shown only while the player has no alliance.
        card.ShowJoinButton = Manager.Alliance == null;
        // Cells are reused, so handlers are removed before being added; otherwise each reuse would
        // add another subscription and fire a click several times.
        card.MoreInfoClicked -= OnMoreInfoClicked;
        card.JoinClicked -= OnJoinClicked;
        card.MoreOptionsClicked -= OnMoreOptionsClicked;
        card.MoreInfoClicked += OnMoreInfoClicked;
        card.JoinClicked += OnJoinClicked;
        card.MoreOptionsClicked += OnMoreOptionsClicked;
    }

    private void OnMoreInfoClicked(AllianceV2AllianceCard card)
    {
        if (MoreInfoClicked != null)
        {
            MoreInfoClicked(card.AllianceInfo);
        }
    }

    private void OnJoinClicked(AllianceV2AllianceCard card)
    {
        if (JoinClicked != null)
        {
            JoinClicked(card.AllianceInfo, null);
        }
    }

    private void OnMoreOptionsClicked(object sender, AllianceInfo alliance, Transform buttonTransform)
    {
        if (AllianceMoreOptionsClicked != null)
        {
            AllianceMoreOptionsClicked(this, alliance, buttonTransform);
        }
    }
}
