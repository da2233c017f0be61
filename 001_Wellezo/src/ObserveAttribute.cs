using System;

/// <summary>
/// Marks a view model property whose value the view model polls at the given frequency, announcing
/// it when it changes.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ObserveAttribute : Attribute
{
	public ObserveFrequency frequency;

	public ObserveAttribute(ObserveFrequency frequency)
	{
		this.frequency = frequency;
	}
}
