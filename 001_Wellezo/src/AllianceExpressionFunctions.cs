/// <summary>
/// Registers the club's functions in the expression table: whether the player is in a club, and
/// the player's level, for the features that open to club members.
/// </summary>
public static class AllianceExpressionFunctions
{
	[ProtoExpressionMethodTableSetup]
	private static void ProtoExpressionInit()
	{
		ProtoExpression.RegisterFunction("isInAlliance", string.Empty, (context, args) => AllianceManager.CurrentAlliance != null);
		ProtoExpression.RegisterFunction("playerLevel", string.Empty, (context, args) => SVLevelManager.Instance == null ? 0 : SVLevelManager.Instance.Level);
	}
}
