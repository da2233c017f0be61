using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// Extension methods for the ProtoRealLeague object defined in protobuf, adding the functions needed to interact with it
/// </summary>
public static class ProtoRealLeagueExtensions
{
	
	// Returns the localized category of the league
	public static string GetLeagueCategory (this ProtoRealLeague league, string identifier = "WeeklyChallenge_League")
	{
		// We add 1 because the league Category will be a 0-based index, and we need to pass the 1-based number into the loc string
		int constantLeague = (int)league.leagueCategory + 1;
		
		// Create a key string with the identifier and the league category, and then pass through localization
		string locKey = identifier + "_Category_" + constantLeague;		
		// For example, category 2 with the default identifier looks up
		// "WeeklyChallenge_League_Category_3".
		return ZLoc.T2 ("Dialogs", locKey);
	}
	
	// Returns the league number, empty if diamond league
	public static string GetLeagueNumber (this ProtoRealLeague league, string identifier = "WeeklyChallenge_League")
	{
		if (league.leagueLevel > 0)
		{
			// Create a key string with the identifier and the absolute league level, and then pass through localization
			string locKey = identifier + "_Level" + league.leagueLevel;		
			return ZLoc.T2 ("Dialogs", locKey);

		}
		
		// Return empty string for diamond div because diamonnd div doesnt have a number
		return string.Empty;
	}
	
	// Returns the full localized string name of the league
	public static string GetLeagueName (this ProtoRealLeague league, string identifier = "WeeklyChallenge_League")
	{
		// Negative levels also fall through to the category-only name, matching the empty number
		// returned above.
		if (league.leagueLevel > 0)
		{
			// The category and level are filled into the named placeholders of one loc string, so
			// translators control the word order.
			return ZLoc.T2 ("Dialogs", identifier + "_Name",
				"category", league.GetLeagueCategory(identifier), 
				"level", league.GetLeagueNumber(identifier));
		}
		
		// Only show the category name if this is the diamond league
		return league.GetLeagueCategory(identifier);
	}

	//Returns true for diamond league
	public static bool IsDiamondLeague (this ProtoRealLeague league, string identifier = "WeeklyChallenge_League")
	{
		// Unlike the other methods, the identifier is ignored here; only a level of zero marks the
		// diamond league.
		return league.leagueLevel == 0;
	}
}
