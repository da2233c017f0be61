/*
 * Shared context for a V2 event: its manager, proto data, time window, requirements, gem tabs and
 * bonus quests, plus a stats genus and blob save and restore.
 */
using System.Collections.Generic;

public interface IEventTypeV2Context
{
    /// <summary>
    /// Machine is typed object, so users must cast it to the concrete type they expect.
    /// </summary>
    object Machine { get; set; }
    string ID { get; set; }
    EventTypeV2Manager manager { get; set; }
    ProtoEventV2 ProtoEventV2 { get; set; }
    long StartTimestamp { get; set; }
    long EndTimestamp { get; set; }
    ProtoExpression Requirements { get; set; }
    ProtoEventV2GemTab[] GemTabs { get; set; }
    EventV2BonusQuestManager BonusQuestManager { get; set; }

    string GetStatsGenus();
    BlobSaveDictionary GetBlobDataToSave();
    void RestoreFromBlobData(Dictionary<string, object> savedData);
}
