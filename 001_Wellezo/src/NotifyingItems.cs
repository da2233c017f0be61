using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Watches currency changes and queues a notice when a notifying item goes from zero to owned.
/// </summary>
public class NotifyingItems : MonoBehaviour
{
    private const string kLogGroup = "NotifyingItems";

    public static NotifyingItems Instance;

    protected HashSet<string> notifyingItems = new HashSet<string>();

    public NotifyingItems()
    {

        // only first instantiation should set the instance
        // this matters for test scenes.
        if (this.GetType() == typeof(NotifyingItems))
        {
            Instance = this;
        }
    }

    public void Start()
    {
        SVEngineNotifications.ResourceChanged += ResourceChangedCallback;

        notifyingItems.Clear();
        // The set is rebuilt here, so items whose notify expression is added later are not picked
        // up until Start runs again.
        Dictionary<string, ProtoInventoryItem> allItems = SVProtoDatabase.GetDataByType<ProtoInventoryItem>(true);
        foreach (KeyValuePair<string, ProtoInventoryItem> pair in allItems)
        {
            if (pair.Value.customNotifyExpression == null)
            {
                continue;
            }

            notifyingItems.Add(pair.Key);
        }
    }

    public void OnDestroy()
    {
        SVEngineNotifications.ResourceChanged -= ResourceChangedCallback;
    }

    private void ResourceChangedCallback(string inventoryName, string itemName, int amount, int delta, bool updateHud = true)
    {
        if (inventoryName != "currency")
        {
            return;
        }

        // is this a notifying item?
        if (!IsNotifyingItem(itemName))
        {
            return;
        }

        // must have increased
        if (delta <= 0)
        {
            return;
        }

        // must be a transition from 0
        if (amount - delta > 0)
        {
            return;
        }

        ProtoInventoryItem info = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemName);
        if (info == null)
        {
            return;
        }

        // The setting is cast to int, so a fractional delay is truncated toward zero.
        int delaySeconds = (int)SVProtoDatabase.GetSetting("NotifyDelay");

        ItemNotifyDialog.Queue(info, delaySeconds);
    }

    /// <summary>
    /// Returns <c>true</c>, if the specified item needs to be notified upon transitions from zero.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public bool IsNotifyingItem(string id)
    {
        return notifyingItems.Contains(id);
    }
}
