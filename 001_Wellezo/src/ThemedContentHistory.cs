using System.Collections.Generic;

/// <summary>A themed event's progress: the points earned in each phase and the points held back for a later phase.</summary>
public class ThemedContentHistory
{
	/// <summary>The points of one phase, by the phase's quest.</summary>
	public class ThemedContentHistoryRewards
	{
		public string QuestId;
		public int ProgressPoints;

		public BlobSaveDictionary GetBlobDataToSave()
		{
			return new BlobSaveDictionary { { "quest", QuestId }, { "points", ProgressPoints } };
		}
	}

	public List<ThemedContentHistoryRewards> PhaseHistory = new List<ThemedContentHistoryRewards>();
	public int StoredProgressPoints;

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var phases = new BlobSaveDictionary();
		for (int i = 0; i < PhaseHistory.Count; i++)
		{
			phases.Add(i.ToString(), PhaseHistory[i].GetBlobDataToSave());
		}
		return new BlobSaveDictionary { { "phases", phases }, { "stored", StoredProgressPoints } };
	}
}
