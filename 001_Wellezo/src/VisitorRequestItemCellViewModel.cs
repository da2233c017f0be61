/*
 * Backs one cell of a visitor request dialog: Initialize takes an OrderTask from the first model,
 * looks up the item's proto data and held count, and exposes them as bindable properties. Dragging
 * a cell raises the static Drag event, so every cell listening adds its icon to one shared static
 * chain, which the dragged cell's Update pulls toward the pointer. On release, DragEnd lets each
 * cell either fly its icon out, when the drop lands in the parent dialog's active region and the
 * order can be filled, or restore the chain. Resource change notifications re-raise IsComplete and
 * GetCount, and OnDestroy removes the handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VisitorRequestItemCellViewModel : ViewModelBase
{
    private OrderTask _order = null;
    protected ProtoInventoryItem _inventoryItem = null;
    /// <summary>
    /// Held count read once in Initialize; nothing in this class assigns it afterwards, and
    /// GetCount returns it.
    /// </summary>
    protected int _inventoryAmount = 0;

    /// <summary>
    /// The icon's local position and scale, captured in Initialize; Reset puts chained icons back
    /// to these values.
    /// </summary>
    private Vector3 _startPosition = Vector3.zero;
    private Vector3 _startScale = Vector3.one;

    /// <summary>
    /// World point of the pointer hit recorded in OnDrag; Update eases the chained icons toward it.
    /// </summary>
    private Vector3 _target = Vector3.zero;
    private GameObject _iconObject = null;

    /// <summary>
    /// Static, so one list is shared by every cell, and each cell subscribed to Drag adds its icon
    /// here.
    /// </summary>
    private static List<GameObject> _chain = null;

    /// <summary>
    /// Set only on the cell whose OnDrag ran, and cleared in OnDragEnd; it gates Update, so only
    /// that cell moves the chain.
    /// </summary>
    private bool _dragging = false;

    private VisitorRequestViewModel _visitorRequestDialog = null;

    /// <summary>
    /// Static events reach every live cell, which is how one drag gathers icons from all of them.
    /// </summary>
    public static event Action Drag;
    public static event Action<Vector3> DragEnd;

    public VisitorRequestItemCellViewModel()
    {
    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);

        if (models != null && models.Length > 0)
        {
            _order = models[0] as OrderTask;

            // Empty tasks skip both lookups, leaving _inventoryItem null so the item getters fall
            // back to empty strings or false, and GetCount stays 0.
            if (!_order.IsEmptyTask)
            {
                // update count
                var currency = InventoryHelper.Currency;
                _inventoryAmount = currency.GetCount(_order.ItemId);

                // Lookup ProtoInventoryItem
                _inventoryItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_order.ItemId);
            }
        }

        _visitorRequestDialog = parent as VisitorRequestViewModel;

        if (_visitorRequestDialog != null)
        {
            // Lets the dialog restore the drag chain through OnResetAction.
            _visitorRequestDialog.Reset += OnResetAction;
        }

        // The first UISprite child is used as the draggable icon; without one, _iconObject stays
        // null.
        UISprite icon = GetComponentInChildren<UISprite>();

        if (icon != null)
        {
            _iconObject = icon.gameObject;
            _startPosition = _iconObject.transform.localPosition;
            _startScale = _iconObject.transform.localScale;
        }

        // Removing before adding keeps a repeated Initialize from registering this handler twice.
        SVEngineNotifications.ResourceChanged -= SVEngineNotifications_ResourceChanged;
        SVEngineNotifications.ResourceChanged += SVEngineNotifications_ResourceChanged;

        Drag += OnDragAction;
        DragEnd += DragEndAction;
    }

    public string GetOrderItemId 
    {
      get 
      { 
        if (_order == null) 
        {
          return string.Empty;
        }

        return _order.ItemId;
      }
    }

    /// <summary>
    /// Lookup ProtoInventoryItem.icon
    /// </summary>
    public string GetOrderIcon
    {
        get
        {
            // Get Icon from order items, then lookup ProtoInventoryItem
            if (_inventoryItem != null)
            {
                return _inventoryItem.icon;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Has the needed amount in inventory to complete
    /// </summary>
    public bool IsComplete
    {
        get
        {
            if (_order == null) 
            {
              return false;
            }

            // Reads the live count rather than the _inventoryAmount snapshot, so changes made
            // after Initialize are reflected.
            return InventoryHelper.Currency.GetCount(_order.ItemId) >= _order.Quantity;
        }
    }

    public bool IsFtueState
    {
        get { return CruiseShipManager.Instance.IsIntroFtueState(); }
    }

    /// <summary>
    /// Quantity required for the order
    /// </summary>
    public int GetQuantity
    {
        get
        {
            if (_order == null) 
            {
              return 0;
            }
            return _order.Quantity;
        }
    }

    public int GetCount
    {
        get
        {
            return _inventoryAmount;
        }
    }

    /// <summary>
    /// Name of the item
    /// </summary>
    public string ItemName
    {
        get { return _inventoryItem != null ? _inventoryItem.GetItemName() : string.Empty; }
    }

    /// <summary>
    /// Description of the item
    /// </summary>
    public string ItemDescription
    {
        get { return _inventoryItem != null ? _inventoryItem.GetItemDescription(null) : string.Empty; }
    }

    /// <summary>
    /// Lookup ProtoInventoryItem
    /// </summary>
    public string ItemId
    {
        get
        {
            return _inventoryItem != null ? _inventoryItem.id : string.Empty;
        }
    }


    public bool RevampTooltipOn
    {
        get
        {
            // Any variant above zero turns the revamped tooltip on; zero or a negative value
            // leaves it off.
            int variant = EosManager.Instance.GetExperimentVariantAsInt("tt_easy_navigation_onoff");
            return variant > 0;
        }
    }

    public bool IsRecipeTask
    {
        get
        {
            // recipe tasks have flipper / recipe potential
            if ((_inventoryItem != null) && (!string.IsNullOrEmpty(_inventoryItem.source1)))
            {
                return true;
            }
            return false;
        }
    }

    public void OnDrag()
    {
        // block tooltips during drag
        SVTooltip.DismissAllTooltips();

        _dragging = true;
        // The target is recorded before Drag is raised, so Update has a point to move toward on
        // the next frame.
        _target = UICamera.lastHit.point;

        if (Drag != null)
        {
            Drag();
        }

    }

    public void OnDragEnd()
    {
        if (_dragging)
        {
            // The release point comes from the last UICamera hit and goes to every DragEndAction
            // subscriber.
            Vector3 dragPosition = UICamera.lastHit.point;

            if (DragEnd != null)
            {
                DragEnd(dragPosition);
            }

            _dragging = false;
        }
    }

    public void OnDragAction()
    {
        if (_chain == null)
        {
            _chain = new List<GameObject>(0);
        }

        _chain.Add(_iconObject);

        // Unsubscribing here means later Drag events in the same drag do not add this icon again;
        // Reset subscribes it again.
        Drag -= OnDragAction;
    }

    // evaluate drag
    public void DragEndAction(Vector3 pos)
    {
        // Both the drop region and CanFillOrder must hold; otherwise the chain snaps back.
        if (_visitorRequestDialog.IsInActiveRegion(pos) && _visitorRequestDialog.CanFillOrder == true)
        {
            // animate out order cell
            FlyIn(true);
        }
        else
        {
            // reset chain
            Reset();
        }
    }

    public void OnResetAction()
    {
        Reset();
    }

    // reset drag chain
    private void Reset()
    {
        if (_chain != null)
        {
            foreach (GameObject go in _chain)
            {
                if (go != null)
                {
                    go.transform.localPosition = _startPosition;
                    go.transform.localScale = _startScale;
                    go.transform.GetComponent<UISprite>().alpha = 1.0f;
                }
            }

            // Clearing the static list empties it for every cell, so later Reset calls from the
            // same DragEnd find nothing left to restore.
            _chain.Clear();
        }

        Drag += OnDragAction;
    }

    

    /// <summary>
    /// Handle inventory change event
    /// </summary>
    /// <remarks>
    /// this will refresh the quest state once the resource is consumed
    /// </remarks>
    /// <param name="inventoryName"></param>
    /// <param name="itemName"></param>
    /// <param name="amount"></param>
    /// <param name="delta"></param>
    private void SVEngineNotifications_ResourceChanged(string inventoryName, string itemName, int amount, int delta, bool updateHud = true)
    {
        NotifyPropertyChanged("IsComplete");
        NotifyPropertyChanged("GetCount");
    }

    private void Update()
    {
        if (_dragging == true)
        {
            if (_chain != null)
            {
                for (int i = 0; i < _chain.Count; i++)
                {
                    if (_chain[i] != null)
                    {
                        float t = 0.2f;
                        Vector3 start = _chain[i].transform.position;
                        float z = start.z;

                        // Moves each icon 20% of the remaining way to _target on every frame and
                        // keeps its z; for example, x at 0 heading to 10 goes to 2, then 3.6, then
                        // 4.88.
                        start = (_chain[i].transform.position * (1.0f - t)) + (_target * t);
                        start.z = z;

                        _chain[i].transform.position = start;
                    }
                }
            }
        }
    }


    override protected void OnDestroy()
    {
        if (_chain != null)
        {
            // The chain is static, so this also empties it for every other remaining cell.
            _chain.Clear();
        }

        Drag -= OnDragAction;
        DragEnd -= DragEndAction;

        SVEngineNotifications.ResourceChanged -= SVEngineNotifications_ResourceChanged;

        base.OnDestroy();
    }

    private void FlyIn(bool notify)
    {
        Vector3 worldPosition = transform.position;

        Camera uicam = UICamera.currentCamera;
        // Viewport point (0.5, 0.4) is centred horizontally and sits 40% up from the bottom; its z
        // is taken from the cell so the icon stays on the cell's plane.
        Vector3 viewport = uicam.ViewportToWorldPoint(new Vector3(0.5f, 0.4f, 0));
        viewport.z = worldPosition.z;

        Vector3[] path = new Vector3[2];
        path[0] = _iconObject.transform.position;
        path[1] = viewport;

        Vector3 scale = new Vector3(0.5f, 0.5f, 0.5f);

        // The other timings are fractions of this 0.8: path 0.8, scale 0.72 with 0.08, fade 0.08
        // with 0.64, and the offscreen move 0.08 with 0.72.
        float time = 0.8f;

        ZTween.Sequence seq = ZTween.CreateSequence(true);

        ZTween.Group group = seq.AddGroup();
        group.PathTo(_iconObject, path, time, ZTween.Ease.Linear);
        group.ScaleTo(_iconObject, scale, time * 0.9f, ZTween.Ease.EaseInQuad, time * 0.1f);
        group.FadeTo(_iconObject.gameObject, 0, time * 0.1f, ZTween.Ease.Linear, time * 0.8f);
        group.MoveTo(_iconObject, new Vector3(-50000, 0, 0), time * 0.1f, ZTween.Ease.EaseInQuad, time * 0.9f); // move offscreen

        if (notify == true)
        {
            seq.WaitFor(0, (data) =>
            {
            });
        }    
    }
}
