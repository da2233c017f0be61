/*
 * Keeps sibling tabs mutually exclusive. Selecting a tab turns off every other ToggleTab under the
 * same parent, then turns on its own SVTab and target and raises Selected. Clicking a disabled tab
 * instead shows a fly-off message, if a subclass supplies one.
 */
using System;
using UnityEngine;


[RequireComponent(typeof(SVTab))]
public class ToggleTab : MonoBehaviour
{
	public GameObject target;
	
	protected ToggleTab[] allTabs;
	protected SVTab tab;
	public bool Disabled;
    private UILabel _spawnedFlyOffText;

	public bool IsActive { get { return tab != null && tab.IsActive; } }

	public event Action<ToggleTab> Selected;

	private void Awake()
	{
		SetupContent();
	}

	public virtual void SetupContent()
	{
		// Includes inactive tabs and this tab itself, which is why Select skips itself.
		allTabs = transform.parent.GetComponentsInChildren<ToggleTab>(true);
		tab = GetComponent<SVTab>();
	}
	
	public virtual void SetStatus(bool status)
	{
		// Sets up lazily, because another tab's Select can call this before this object's Awake
		// has run.
		if(tab == null)
		{
			SetupContent();
		}
		tab.IsActive = status;
		if(target != null)
		{
			target.SetActive(status);
		}
	}

	public virtual void Select()
	{
		if(tab == null)
		{
			SetupContent();
		}

		foreach (ToggleTab other in allTabs)
		{
			if (other != this)
			{
				other.SetStatus(false);
			}
			
		}

		SetStatus(true);
		
		if(Selected != null)
			Selected(this);
	}

    void OnClick()
    {
        if(Disabled)
        {
            // Only one fly-off label is spawned; further clicks do nothing while it still exists.
            if(_spawnedFlyOffText == null)
            {
			    var lockText = getLockedFlyOffText();
                if (lockText != string.Empty)
                {
                    var anchorBounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform);
                    // Places the text at the tab's left edge (centre x minus half the bounds
                    // width), at the parent's z.
                    var position = new Vector3(transform.position.x - anchorBounds.extents.x,
                                                transform.position.y, transform.parent.transform.position.z);
                    _spawnedFlyOffText = SVFlyOffTextManager.Instance.SpawnText(lockText, position, 1f, 0f, transform.parent);
                }
            }
        }
        else
        {
		    Select();
        }
    }

    /// <summary>
    /// Returns empty here, so nothing is shown unless a subclass overrides this.
    /// </summary>
    protected virtual string getLockedFlyOffText()
    {
        return string.Empty;
    }
}
