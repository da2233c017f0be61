/// <summary>
/// Gameboard building settings: unlock, visibility and destroy expressions, unlock costs as
/// string-to-int pairs, an unlock hero id, and a flag marking it as a gameboard building.
/// </summary>
public interface IProtoGameboardBuilding
{
	ProtoExpression gameboardUnlockExpression { get; set; }
	ProtoExpression gameboardVisibleExpression { get; set; }
	ProtoExpression gameboardDestroyExpression { get; set; }
	System.Collections.Generic.KeyValuePair<string, int>[] gameboardUnlockCosts { get; set; }
	string gameboardUnlockHeroId { get; set; }
	bool isGameboardBuilding { get; set; }
}
