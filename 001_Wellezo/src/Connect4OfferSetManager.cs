using System.Collections.Generic;

/// <summary>
/// Chooses the Connect4 event's boards: the event's offer sets in their data order, skipping
/// those the player's level, the requirements, the current phase or the priority rule out, and
/// keeps the one in play. The first board is loaded when the manager is made.
/// </summary>
public class Connect4OfferSetManager
{
	private readonly Connect4EventV2Manager.EventContext _context;

	public Connect4OfferSetManager(Connect4EventV2Manager.EventContext context)
	{
		_context = context;
		GetNextOfferSet(0, false);
	}

	public Connect4OfferSet ActiveOfferSet { get; private set; }

	/// <summary>
	/// Loads the first board after the tutorial's one.
	/// </summary>
	public void GetNextOfferSetPostFTUE()
	{
		GetNextOfferSet(0, true);
	}

	/// <summary>
	/// Loads the next eligible board after the active one (wrapping round), among those of at least
	/// minPriority, and asks for a save with save.
	/// </summary>
	public void GetNextOfferSet(int minPriority, bool save)
	{
		string[] ids = _context.ProtoConnect4Event.offerSets;
		int current = ActiveOfferSet == null ? -1 : System.Array.IndexOf(ids, ActiveOfferSet.Id);
		for (int i = 1; i <= ids.Length; i++)
		{
			ProtoConnect4OfferSet data = SVProtoDatabase.GetDataByTypeAndId<ProtoConnect4OfferSet>(ids[(current + i + ids.Length) % ids.Length]);
			if (IsEligible(data, minPriority))
			{
				ActiveOfferSet = new Connect4OfferSet(_context, data);
				break;
			}
		}
		if (save)
		{
			SVGameManager.RequestSaveUserBlob();
		}
	}

	private bool IsEligible(ProtoConnect4OfferSet data, int minPriority)
	{
		int level = SVLevelManager.Instance.Level;
		return data != null && data.priority >= minPriority && level >= data.minLevel && (data.maxLevel == 0 || level <= data.maxLevel)
			&& (data.phase == 0 || data.phase == _context.PhaseIndex + 1) && data.requirements.EvaluateOrDefault(true);
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		return ActiveOfferSet == null ? new BlobSaveDictionary() : ActiveOfferSet.GetBlobDataToSave();
	}

	public void RestoreFromBlobData(Dictionary<string, object> savedData)
	{
		object id;
		ProtoConnect4OfferSet data = savedData.TryGetValue("id", out id) ? SVProtoDatabase.GetDataByTypeAndId<ProtoConnect4OfferSet>(id as string) : null;
		if (data != null)
		{
			ActiveOfferSet = new Connect4OfferSet(_context, data);
			ActiveOfferSet.RestoreFromBlobData(savedData);
		}
	}
}
