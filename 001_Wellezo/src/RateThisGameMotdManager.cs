/// <summary>Asks the player to rate the game: the rating card of the game data's messages of the day.</summary>
public static class RateThisGameMotdManager
{
	public const string RATING_MOTD = "MOTD_RateThisGame";

	/// <summary>Queues the rating card, if the game data has it.</summary>
	public static void OpenRatingCard()
	{
		MotdMainDialog.OpenCustomMotd(SVProtoDatabase.GetDataByTypeAndId<ProtoMotd>(RATING_MOTD), true, false, true);
	}
}
