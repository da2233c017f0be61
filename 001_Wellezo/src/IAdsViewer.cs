/*
 * Tracks ad views, saves and restores them as blob data, and looks up per-platform reward ids and
 * amounts by platform string.
 */
using System.Collections.Generic;

public interface IAdsViewer
{
    int GetViewsAvailable();
    bool HasViews();
    ProtoQuest GetQuest();
    void IncrementViews();
    BlobSaveDictionary GetBlobDataToSave();
    void RestoreFromBlobData(Dictionary<string, object> membersAndValues);
    string GetW2EReward(string platform);
    int GetW2ERewardAmount(string platform);
}
