/// <summary>
/// One buff reel of the weekly challenge's tournament: its loot table, the costs of a spin and a
/// respin, and the item that spins it for free.
/// </summary>
public class RewardReel
{
	public RewardReel(ProtoRewardReel protoData)
	{
		ProtoData = protoData;
	}

	public ProtoRewardReel ProtoData { get; private set; }

	public bool IsItemFreeSpin(string itemId)
	{
		return !string.IsNullOrEmpty(itemId) && itemId == ProtoData.freeSpinItem;
	}
}
