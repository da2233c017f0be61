namespace Legacy.Wellezo.Dravalin.LambdaModel
{
	/// <summary>The error codes the backend functions answer with; the values are the ones shown to the player.</summary>
	public enum LambdaErrorCode
	{
		UNKNOWN = 0,
		OFFLINE = 1,
		CRUISESHIPS_ORDER_NOT_FOUND = 1001,
		CRUISESHIPS_ORDER_NOT_AVAILABLE = 1002,
		CRUISESHIPS_NOT_IN_CLUB = 1003
	}
}
