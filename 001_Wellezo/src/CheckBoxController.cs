/*
 * Shows exactly one of two groups, acting as a toggleable checkbox.
 */
using UnityEngine;

public class CheckBoxController : MonoBehaviour
{
	public GameObject ActiveGroup;
	public GameObject InactiveGroup;
	public bool DefaultActive;

	private bool _isActive;

	public bool IsActive { get { return _isActive;	} }

	// Use this for initialization
	public void Start ()
	{
		// Set to the opposite so the following toggle lands on DefaultActive and applies both
		// groups.
		_isActive = !DefaultActive;
		ToggleActive();
	}
	
	public void ToggleActive()
	{
		_isActive = !_isActive;
		ActiveGroup.SetActive(_isActive);
		InactiveGroup.SetActive(!_isActive);
	}
}
