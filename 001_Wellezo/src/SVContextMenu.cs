/*
 * Builds and places a pop-up menu: it starts inactive, AddItem creates item children in the grid
 * and resizes the background and lower extent after each add, and Show positions the menu beside a
 * button and activates it. Show must come after the items are added, since it reads the extent
 * AddItem sets and closes a menu that has no items. Closing, by the close button, by an item or
 * for lack of items, destroys the whole object and then calls the OnClosed hook for subclasses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SVContextMenu : MonoBehaviour
{
    /// <summary>
    /// Setting both Top and Bottom, or both Left and Right, means centred on that axis; Default
    /// equals TopLeft and Invalid has no bits.
    /// </summary>
    [Flags]
    public enum AnchorPosition
    {
        Default     = TopLeft,
        Invalid     = 0,
        Top         = 1 << 0,
        Bottom      = 1 << 1,
        Left        = 1 << 2,
        Right       = 1 << 3,

        Middle      = Top | Bottom,
        Center      = Left | Right,

        TopLeft     = Top | Left,
        TopRight    = Top | Right,
        
        BottomLeft  = Bottom | Left,
        BottomRight = Bottom | Right,

        TopCenter    = Top | Center,
        BottomCenter = Bottom | Center,

        MiddleLeft  = Middle | Left,
        MiddleRight = Middle | Right,

        MiddleCenter = Middle | Center,

        VerticalMask   = Top | Bottom,
        HorizontalMask = Left | Right
    }

    public SVButtonCallDelegate CloseButton;
    public Transform            LeftExtent;
    public Transform            LowerExtent;
    public GameObject           Background;
    public UIGrid               Grid;
    public GameObject           ContextMenuItemPrefab;
    public float                BorderSize;


    protected List<SVContextMenuItem> Items = new List<SVContextMenuItem>();

	protected virtual void Awake() 
    {
        // Hidden until Show places it, so it does not appear before being positioned.
        gameObject.SetActive(false);

        CloseButton.Clicked += CloseButton_Clicked;

	}

    void CloseButton_Clicked(SVButtonCallDelegate dispatchingComponent)
    {
        Close();
    }

    public void Close()
    {
        // Destroy takes effect at the end of the frame, so OnClosed still runs with the object
        // intact.
        Destroy(gameObject);
        OnClosed();
    }

    protected virtual void OnClosed() { }

    public SVContextMenuItem AddItem(string icon, string locKey, float iconScale = 1f)
    {
        GameObject itemObject = NGUITools.AddChild(Grid.gameObject, ContextMenuItemPrefab);
        SVContextMenuItem item = itemObject.GetComponent<SVContextMenuItem>();

        item.ContextMenu = this;

        Items.Add(item);
        item.SetInfo(icon, locKey, iconScale);

        // Height grows by one cell per item and width is one column, each plus a border on both
        // sides.
        float height = BorderSize * 2 + Items.Count * Grid.cellHeight;
        float width = BorderSize * 2 + Grid.cellWidth;

        if( Grid.maxPerLine > 0)
        {
            // E.g. BorderSize 5, cellHeight 40, maxPerLine 4 and 6 items: height 250 is capped at
            // 170, and columns is ceil(6/4) = 2.
            float maxHeight = BorderSize * 2 + (float)Grid.maxPerLine * Grid.cellHeight;

            if( height > maxHeight)
                height = maxHeight;

            int columns = Mathf.CeilToInt((float)Items.Count / (float)Grid.maxPerLine);
            width = BorderSize * 2 + Grid.cellWidth * columns;
        }
        
        UISprite bgSprite = Background.GetComponent<UISprite>();
        if( bgSprite != null)
        {
            bgSprite.width = Mathf.FloorToInt(width);
            bgSprite.height = Mathf.FloorToInt(height);
        }

        Vector3 center = gameObject.transform.localPosition;
        Vector3 lower = LowerExtent.localPosition;
        // The lower extent marks the menu's bottom edge, height below the menu's local y; Show
        // reads it for the vertical size.
        lower.y = center.y - height;
        LowerExtent.localPosition = lower;

        return item;
    }

    public void Show( Transform buttonTransform, AnchorPosition? anchorPosition)
    {
        // If there aren't any items, don't show the context menu
        if( Items.Count == 0)
        {
            // An empty menu is destroyed rather than shown.
            Close();
            return;
        }

        // Position the context menu so that the left vertical edge is at the left-center
        // of the context menu button.
        Vector3 pos = transform.position;
        pos.x = buttonTransform.position.x;
        pos.y = buttonTransform.position.y;

        if(anchorPosition == null )
        {
            SVContextMenuBounds contextMenuBounds = null;
            // Walks up from this transform, itself included, to the first ancestor carrying
            // SVContextMenuBounds; the search happens in the condition and the loop body is empty.
            for( Transform parent = transform; 
                parent != null && null == (contextMenuBounds = parent.GetComponent<SVContextMenuBounds>()); 
                parent = parent.parent);

            if (contextMenuBounds != null)
            {
                var buttonPos = buttonTransform.position;
                // Compute the distance from the close side (left or right) to the button
                float dleft = Mathf.Abs(contextMenuBounds.UpperLeftLimit.position.x - buttonPos.x);
                float dright = Mathf.Abs(contextMenuBounds.LowerRightLimit.position.x - buttonPos.x);

                // Compute the distance from the close side (upper or lower) to the button
                float dupper = Mathf.Abs(contextMenuBounds.UpperLeftLimit.position.y - buttonPos.y);
                float dlower = Mathf.Abs(contextMenuBounds.LowerRightLimit.position.y - buttonPos.y);

                // Anchors to the nearer side on each axis, with ties going to Right or Bottom;
                // e.g. a button 20 units from the left limit and 300 from the right, 50 from the
                // upper and 400 from the lower, gives TopLeft.
                int horizontalAnchor = dleft < dright ? (int)AnchorPosition.Left : (int)AnchorPosition.Right;
                int verticalAnchor = dupper < dlower ? (int)AnchorPosition.Top : (int)AnchorPosition.Bottom;

                anchorPosition = (AnchorPosition)(horizontalAnchor | verticalAnchor);
            }
            else
            {
                anchorPosition = AnchorPosition.Default;
            }
        }

        // World-space distances from the menu's pivot to its left and lower extents.
        float halfHorizontalSize = transform.position.x - LeftExtent.position.x;
        float halfVerticalSize = transform.position.y - LowerExtent.position.y;

        // Masking with Middle keeps only the vertical bits: Top or no bit leaves y at the button,
        // Bottom shifts by the full lower distance and Middle by half of it.
        switch (anchorPosition.Value & AnchorPosition.Middle)
        {
            case AnchorPosition.Middle:
                pos.y += halfVerticalSize / 2;
                break;

            case AnchorPosition.Bottom:
                pos.y += halfVerticalSize;
                break;
        }

        // Masking with Center keeps the horizontal bits: Right leaves x at the button, Left shifts
        // by the full left distance and Center by half of it.
        switch (anchorPosition.Value & AnchorPosition.Center)
        {
            case AnchorPosition.Left:
                pos.x += halfHorizontalSize;
                break;

            case AnchorPosition.Center:
                pos.x += halfHorizontalSize / 2;
                break;
        }

        transform.position = pos;
        gameObject.SetActive(true);
    }

}
