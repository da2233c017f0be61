/*
 * Applies experiment overrides to proto data. Initialize subscribes OnOverrideValue to
 * SVExperimentManagerBase.OnOverrideValue, so it must run before any override is delivered. Each
 * override looks up the ProtoData for its id and writes the value at the given path through
 * SVProtoSerializer2Overrides. It then raises this class's own OnOverrodeValue event with the name
 * of the field that was changed.
 */
using com.wellezo.livecycle;
using System;
using SOS;
using UnityEngine;

//-----------------------------------------------------------------
public class GameExperimentOverrideManager {
  //-----------------------------------------------------------------
  private static readonly string kLogGroup = "GameExperimentOverrideManager";

  //-----------------------------------------------------------------
  public delegate void OnOverrodeValueHandler(string id, string path, string overrideValue, string fieldName);
  public static event OnOverrodeValueHandler OnOverrodeValue;

  //-----------------------------------------------------------------
  protected static void RaiseOverrodeValue(string id, string path, string overrideValue, string fieldName) {
    if (OnOverrodeValue != null) OnOverrodeValue(id, path, overrideValue, fieldName);
  }

  //-----------------------------------------------------------------
  public static void Initialize()
  {
    // Removing the handler before adding it means a second call to Initialize does not attach it
    // twice, which would apply every override twice.
    SVExperimentManagerBase.OnOverrideValue -= OnOverrideValue;
    SVExperimentManagerBase.OnOverrideValue += OnOverrideValue;
  }

  //------------------------------------------------------------------------
  private static void OnOverrideValue(string id, string path, string overrideValue) {
    ProtoData data = SVProtoDatabase.GetDataByTypeAndId<ProtoData>(id);
    // An id with no matching ProtoData is dropped, and no event is raised for it.
    if (data == null) return;

    string fieldName = null;
    try {
      fieldName = SVProtoSerializer2Overrides.OverrideValue(data, path, overrideValue);
    }
    catch (Exception e) {
      SVDebugLog.SplunkLog("GameExperimentOverrideManager.OnOverrideValue id=" + id + " path=" + path + " overrideValue=" + overrideValue + " exception=" + e);
    }

    // The event fires even when the override threw, and fieldName is then null.
    RaiseOverrodeValue(id, path, overrideValue, fieldName);
  }
}
