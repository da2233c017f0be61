using UnityEngine;
using System.Collections.Generic;

public class OnClickOutside : MonoBehaviour {

	// variables
	public Collider[] InsideColliders;
	public List<EventDelegate> OnClick = new List<EventDelegate>();
	


	// functions
	// Start
	void Start()
	{
		GenericTouchListener.Instance.OnClick += OnClickAnywhere;
	}

    void OnDestroy()
    {
        // Unsubscribing here stops the singleton from calling into a destroyed component.
        GenericTouchListener.Instance.OnClick -= OnClickAnywhere;
    }

	void OnClickAnywhere(GameObject objectClicked)
	{
		
		//check is we are clicking in an area that is an exclusion zone
		bool goodClick = true;
		
		for (int i = 0; i < InsideColliders.Length; ++i)
		{
			// Only the collider's own GameObject counts as inside; a click on a child object still
			// runs the handlers.
			if (InsideColliders[i] != null && InsideColliders[i].gameObject == objectClicked)
			{
				goodClick = false;
				break;
			}
		}
		
		//if that wasnt an exclusion zone, then execute the click handlers.
		if (goodClick)
		{
			EventDelegate.Execute(OnClick);
		}
	}
}
