/// <summary>A hero given as a reward: an item reward whose item is a hero.</summary>
public class HeroReward : ItemReward
{
	public HeroReward(string itemId, int quantity) : base(itemId, quantity)
	{
	}
}
