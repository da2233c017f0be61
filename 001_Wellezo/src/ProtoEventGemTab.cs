using ProtoBuf;
using UnityEngine;

/// <summary>
/// One tab in the event gem view. Its content prefab loads lazily the first time RuntimePrefab is
/// read.
/// </summary>
[ProtoContract()]
public class ProtoEventGemTab
{
    /// <summary>
    /// LangDB ID for the name of this tab
    /// </summary>
    [ProtoMember(1, IsRequired = false)]
    public string name;

    /// <summary>
    /// Icon that displays on the tab button
    /// </summary>
    [IconReferenceValidator()]
    [ProtoMember(2, IsRequired = false)]
    public string icon;

    /// <summary>
    /// the content prefab that will be loaded and displayed when the tab is clicked
    /// </summary>
    [ResourcePathValidator()]
    [ProtoMember(3, IsRequired = false)]
    public string prefab;

    /// <summary>
    /// expression to determine if the tab is unlocked or not. Tab is greyed out and a timer is displayed until unlocked
    /// </summary>
    [ProtoMember(4, IsRequired = false)]
    public ProtoExpression unlockExpression;

    /// <summary>
    /// A runtime-only cache. It has no ProtoMember attribute, so protobuf-net never serializes it.
    /// </summary>
    private GameObject _runtimePrefab;
    /// <summary>
    /// UI state that is also kept out of serialization, because it has no ProtoMember attribute.
    /// </summary>
    public bool tabSelected { get; set; }

    public GameObject RuntimePrefab
    {
        get
        {
            // The prefab loads on first access and the result is reused afterwards. If the load
            // returns null, the load is tried again on the next read.
            if (_runtimePrefab == null)
            {
                _runtimePrefab = SVAssetManager.Load<GameObject>(prefab);
            }

            return _runtimePrefab;
        }
    }
}
