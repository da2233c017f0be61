/*
 * Holds one collected reward's tier and its expiry in Unix seconds, and saves both to a blob and
 * reads them back.
 */
using System.Collections.Generic;

public class BoostCollectionReward
{
	public BoostCollectionManager.BoostCollectionRewardTypes type;
	public long expiryTimestamp;

	public BlobSaveDictionary GetBlobDataToSave()
	{
		return new BlobSaveDictionary
		{
			{ "typ", (int)type },
			{ "exp", expiryTimestamp }
		};
	}
	
	public void RestoreFromBlobData(Dictionary<string, object> data)
	{
		// A missing type restores as Empty, and a missing expiry as 0.
		type = (BoostCollectionManager.BoostCollectionRewardTypes) data.GetOrDefault("typ", (int)BoostCollectionManager.BoostCollectionRewardTypes.Empty);
		expiryTimestamp = data.GetOrDefault("exp", 0L);
	}
}
