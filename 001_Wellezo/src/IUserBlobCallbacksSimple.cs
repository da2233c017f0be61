/*
 * Defines saving an object's members into a blob dictionary and restoring them from a
 * name-to-value dictionary.
 */
using System.Collections.Generic;

public interface IUserBlobCallbacksSimple 
{
    BlobSaveDictionary GetBlobDataToSave();
    void RestoreFromBlobData(Dictionary<string, object> membersAndValues);
} 
