/*
 * Exposes the local player's own profile to the view. Awake initializes with no parent and caches
 * the player's friend record once. The picture and name getters read that cached record and fall
 * back to placeholders when it is null.
 */
using Wellezo.Core.Util;
using Wellezo.Dravalin;

public class CTMCoolDownProfilePicViewModel : CatchTheMonkeyViewModelBase {
	private Friend myPersMatch = null;
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
	}
	
	public CTMCoolDownProfilePicViewModel()
	{
	
	}
	
	public void Awake()
	{
		Initialize(null, null);
		myPersMatch = SocialManager.Instance.PlayerAsFriend;
   	}

   	protected override void OnDestroy()
	{
        base.OnDestroy();
    }
    
    public Friend MyPersonalMatch
    {
    	get
    	{
    		return myPersMatch;
    	}
    }
    
    public string MyProfileIcon
    {
    	get
    	{
    		return myPersMatch == null ? string.Empty : myPersMatch.Picture;
    	}
    }
    
    public string MyName
    {
    	get
    	{
			if (myPersMatch != null)
			{
    			return myPersMatch.FarmName;
			}
    		// Fallback label for when Awake found no player record, or before Awake has run.
    		return "You";
    	}
    }
}
