using System;

/// <summary>A part of a tracked stat's name: the text itself, or with isProperty the view model property that gives it.</summary>
[Serializable]
public class StatTokenProperty
{
	public string propertyValue;

	public bool isProperty;
}
