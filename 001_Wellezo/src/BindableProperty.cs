using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// This attribute should be used for properties and functions
///   marked as useful interactors, that can be bound against.
///   
/// Its parameter tells whether a property or a function is bound.
/// </summary>

public class BindableProperty : PropertyAttribute
{
	/// <summary>
	/// Tells the binding whether the marked member is read as a value or called as a function.
	/// </summary>
	public enum PropertyType
	{
		Property,
		Function
	}
	public PropertyType type;
	public BindableProperty(PropertyType type = PropertyType.Property)
	{
		this.type = type;
	}
}

/// <summary>
/// Unused at the moment. Would hold data to filter events/functions
/// that should not get bound from within the editor.
/// </summary>
public class Unbindable : Attribute
{

}

/// <summary>
/// 
/// Dropdown description property for available events that can be
///  bound against.
/// 
/// </summary>

public class BindEventMask : PropertyAttribute
{

}

[Serializable]
public class BindRequirements
{
    public bool checkRequirements = false;
    /// <summary>
    /// Names the view model member whose value decides whether the requirement is met.
    /// </summary>
    public string requirementProperty = null;	// which property should the requirement be checked against
    public bool negateLogic = false;			// evaluate for false instead of true to show or hide depending on setting
    /// <summary>
    /// Compared against the value of requirementProperty; negateLogic flips the outcome.
    /// </summary>
    public string requiredValue = null;			// which value does $requirementProperty need to have in order to satisfy requirements (only bool and string currently supported)
}
