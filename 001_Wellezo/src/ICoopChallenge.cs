/*
 * Co-op challenge state saved to and restored from blob dictionaries.
 */
using System.Collections.Generic;

public interface ICoopChallenge
{
    BlobSaveDictionary GetBlobDataToSave();
    void RestoreFromBlobData(Dictionary<string, object> savedData);
}
