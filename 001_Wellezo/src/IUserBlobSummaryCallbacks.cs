/*
 * Defines one method returning summary data to save as a string-keyed dictionary.
 */
using System.Collections.Generic;

public interface IUserBlobSummaryCallbacks
{
    Dictionary<string, object> GetBlobSummaryDataToSave();
}
