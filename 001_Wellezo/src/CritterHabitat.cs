using System.Linq;

/// <summary>
/// The player's habitat of a ProtoCritterHabitat: its xp (and so its level, the levels whose xp it
/// reached) and where its feed's full cycle stands, both kept in the flags; feeding it rolls the
/// critter that comes, which joins the player's collection.
/// </summary>
public class CritterHabitat
{
	public readonly ProtoCritterHabitat proto;

	public CritterHabitat(ProtoCritterHabitat proto)
	{
		this.proto = proto;
	}

	public int Xp
	{
		get { return InventoryHelper.GetFlag(proto.id + "_xp"); }
	}

	/// <summary>1 and up: the number of levels whose xp the habitat reached.</summary>
	public int Level
	{
		get { return System.Math.Max(1, proto.levels.Count(level => Xp >= level.xp)); }
	}

	/// <summary>Feeds the habitat: the critter rolled by weight for its level joins the collection, and the habitat gains an xp.</summary>
	public string Feed()
	{
		var cycle = new FullCycle(proto.rollCycle, 37, InventoryHelper.GetFlag(proto.id + "_cycle"));
		string critterId = proto.feed.RollForCritter(cycle, this);
		InventoryHelper.SetFlag(proto.id + "_cycle", cycle.Position);
		InventoryHelper.SetFlag(proto.id + "_xp", Xp + 1);
		InventoryHelper.Currency.Add(critterId, 1, "critter_feed");
		return critterId;
	}
}
