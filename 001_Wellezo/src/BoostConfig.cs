/// <summary>
/// A dynamic boost as configured in the game data: the item that activates it, its target, its
/// template and parameters, rarity and duration.
/// </summary>
public class BoostConfig
{
	public readonly ProtoBoostConfig data;

	public ProtoBoostConfig Data
	{
		get { return data; }
	}

	public BoostConfig(ProtoBoostConfig data)
	{
		this.data = data;
	}
}
