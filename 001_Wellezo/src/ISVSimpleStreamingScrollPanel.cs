/*
 * Defines a scroll panel source that fills cells, fetches all data through a callback and gives
 * each item's size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface ISVSimpleStreamingScrollPanel
{
    void PopulateCell(GameObject cell, object data);
    void PerformFetch(Action<List<object>> callback);
    float CellDim(object data);
}
