using System;
/// <summary>
/// <para>Tests that a string passed in is a valid Component Type to apply to an object (ex. implements IInventoryItemComponent)</para>
/// 
/// <para>Test Category: Data</para>@Tags Validation
/// </summary>
public class ProtoInventoryItemValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker for fields that name an inventory item component type.
	/// </summary>
	public ProtoInventoryItemValidator() { }
}
