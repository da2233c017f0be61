/// <summary>
/// Reward whose state is saved to and restored from blob data.
/// </summary>
public interface IPersistableReward : IReward
{
	BlobSaveDictionary GetBlobDataToSave();
    void RestoreFromBlobData(System.Collections.Generic.Dictionary<string, object> membersAndValues);
}
