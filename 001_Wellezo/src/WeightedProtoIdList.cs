using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Picks ids from a weighted list of ids in turn so that each is picked in proportion to its
/// weight: the next pick is the entry with the lightest load (picks over weight), leaving out
/// entries at their most picks or whose expression fails.
/// </summary>
public class WeightedProtoIdList
{
	private readonly ProtoWeightedListOfProtoIds _proto;

	private readonly Dictionary<ProtoWeightedListOfProtoIds.Entry, int> _picks = new Dictionary<ProtoWeightedListOfProtoIds.Entry, int>();

	public WeightedProtoIdList(string protoId)
	{
		_proto = SVProtoDatabase.GetDataByTypeAndId<ProtoWeightedListOfProtoIds>(protoId);
	}

	/// <summary>The lightest entry's id, or null when no entry can be picked.</summary>
	public string GetNextLightestEntry()
	{
		if (_proto == null || _proto.weightedList == null)
		{
			return null;
		}
		ProtoWeightedListOfProtoIds.Entry lightest = _proto.weightedList
			.Where(e => e.weight > 0f && (e.maxCount == ProtoWeightedListOfProtoIds.Entry.UNSET_MAX_COUNT || Picks(e) < e.maxCount) && e.customExpression.EvaluateOrDefault(true))
			.OrderBy(e => (Picks(e) + 1) / e.weight)
			.FirstOrDefault();
		if (lightest == null)
		{
			return null;
		}
		_picks[lightest] = Picks(lightest) + 1;
		return lightest.protoId;
	}

	private int Picks(ProtoWeightedListOfProtoIds.Entry entry)
	{
		int picks;
		return _picks.TryGetValue(entry, out picks) ? picks : 0;
	}
}
