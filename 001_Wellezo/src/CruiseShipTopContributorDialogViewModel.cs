/*
 * Returns the full contributor list for the guild's cruise, preferring the current cruise and
 * falling back to the last one. With no manager, no context or neither cruise, it returns null.
 */
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using System.Collections.Generic;
using UnityEngine;

public class CruiseShipTopContributorDialogViewModel : ViewModelBase
{
    public CruiseShipTopContributorDialogViewModel()
    {

    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
    }

    public List<LeaderboardPlayerData> GetAllContributorsInGuild
    {
        get
        {
            if (CruiseShipManager.Instance == null || CruiseShipManager.Instance.MyContext == null)
            {
                return null;
            }

            // The current cruise takes precedence even when a last cruise also exists.
            if (CruiseShipManager.Instance.MyContext.CurrentCruise != null)
            {
                return CruiseShipManager.Instance.MyContext.CurrentCruise.AllTopContributors;
            }
            else if (CruiseShipManager.Instance.MyContext.LastCruise != null)
            {
                return CruiseShipManager.Instance.MyContext.LastCruise.AllTopContributors;
            }

            return null;
        }
    }
}
