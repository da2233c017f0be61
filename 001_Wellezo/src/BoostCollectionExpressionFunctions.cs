/// <summary>
/// Registers the boost collection's functions in the expression table.
/// </summary>
public static class BoostCollectionExpressionFunctions
{
	/// <summary>
	/// Private and called nowhere in this file; the ProtoExpressionMethodTableSetup attribute is
	/// what marks it for the expression table's setup.
	/// </summary>
	[ProtoExpressionMethodTableSetup]
	private static void ProtoExpressionInit()
	{
		// Each registered name matches the BoostCollectionManager method it wraps, so an
		// expression that uses one of these four names calls that method.
		ProtoExpression.RegisterFunction("wasLastBoostCollectionWin", string.Empty, new ProtoExpressionFunction(BoostCollectionManager.wasLastBoostCollectionWin));
		ProtoExpression.RegisterFunction("avgLast21DaysBPcollected", string.Empty, new ProtoExpressionFunction(BoostCollectionManager.avgLast21DaysBPcollected));
		ProtoExpression.RegisterFunction("prvQuestQtyBoostCollection", string.Empty, new ProtoExpressionFunction(BoostCollectionManager.prvQuestQtyBoostCollection));
		ProtoExpression.RegisterFunction("isBoostCollectionActive", string.Empty, new ProtoExpressionFunction(BoostCollectionManager.isBoostCollectionActive));
	}
}
