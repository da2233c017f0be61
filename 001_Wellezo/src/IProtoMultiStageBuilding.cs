/// <summary>
/// Exposes unlock level, construction seconds, acceleration cash cost and a construction loot
/// string.
/// </summary>
public interface IProtoMultiStageBuilding {
	int levelUnlock { get; set; }
	int constructionTimeSeconds { get; set; }
	int constructionAccelerationCashCost { get; set; }
	string constructionLoot { get; set; }
}
