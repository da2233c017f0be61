/*
 * Defines a scroll panel source that fills cells and fetches data in offset-and-limit pages
 * through a callback.
 */
using UnityEngine;

public interface ISVStreamingScrollPanel 
{
    void PopulateCell(GameObject cell, object data);
    void PerformFetch(int fetchOffset, int fetchLimit, SVStreamingScrollPanelDataManager.FetchDataCallback callback);
}
