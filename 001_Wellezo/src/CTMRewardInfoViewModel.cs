/*
 * Backs a reward panel. It logs a "view" stat when awakened and a "close" stat when destroyed. It
 * maps the manager's rounds-won count to a tier name and serves localized tooltip text for each
 * tier. Info-button clicks are forwarded to the shared manager.
 */
using Wellezo.Core.Util;
using Legacy.Wellezo.Dravalin.ZLocalization;
public class CTMRewardInfoViewModel : CatchTheMonkeyViewModelBase {
	
	public override void Initialize( ViewModelBase parent, params object[] models )
	{
		base.Initialize(parent, models);
	}

    public CTMRewardInfoViewModel( )
    {
    
    }
	
    public void Awake( )
    {
        // Initializes only when that has not already happened, so the stat call below runs either
        // way.
        if(!IsInitialized)
		{
			Initialize(null, null);
		}
		
		StatManager.Instance.TrackCount( "CTM_001", "reward_ui", "view", CatchTheMonkeyManager.RoundNum.ToString(), _context.mapId.ToString(), CatchTheMonkeyManager.roundsWon );
    }
    
    public string activeColor
    {
    	get
    	{
    		int awards = CatchTheMonkeyManager.roundsWon;
			// Example: a count of 2 gives "Silver", 5 gives "Gold", and 0 or a negative count
			// gives "nothingActive".
			if(awards == 1)
				{
					return "Bronze";
				}
				else if (awards == 2)
				{
					return "Silver";
				}
				else if (awards >= 3)
				{
					return "Gold";
				}
				else
				{
					return "nothingActive";
				}
    	}
    }
    
    /// <summary>
    /// Each tooltip getter looks up a fixed key in the "Dialogs" table on every read, whatever the
    /// current tier.
    /// </summary>
    public string GetTooltipTitleGold
    {
    	get{return ZLoc.T("Dialogs","CTM_Gold_ToolTip");}
    }
    
    public string GetTooltipTitleSilver
    {
    	get{return ZLoc.T("Dialogs","CTM_Silver_ToolTip");}
    }
    
    public string GetTooltipTitleBronze
    {
    	get{return ZLoc.T("Dialogs","CTM_Bronze_ToolTip");}
    }
    
    
    public string GetTooltipTitleDescGold
    {
    	get{return ZLoc.T("Dialogs","CTM_Gold_DescToolTip");}
    }
    
    public string GetTooltipTitleDescSilver
    {
    	get{return ZLoc.T("Dialogs","CTM_Silver_DescToolTip");}
    }
    
    public string GetTooltipTitleDescBronze
    {
    	get{return ZLoc.T("Dialogs","CTM_Bronze_DescToolTip");}
    }
    
   	
    protected override void OnDestroy()
	{
        base.OnDestroy();
		
		// Sends the same fields as the view event in Awake, with "close" as the action.
		StatManager.Instance.TrackCount( "CTM_001", "reward_ui", "close", CatchTheMonkeyManager.RoundNum.ToString(), _context.mapId.ToString(), CatchTheMonkeyManager.roundsWon );
    }
    
    public void onClickInfo()
    {
    	CatchTheMonkeyManager.Instance.onClickInfoBtn();
    }
    
    public void onCloseInfo()
    {
    	CatchTheMonkeyManager.Instance.onCloseInfoBtn();
    }
}
