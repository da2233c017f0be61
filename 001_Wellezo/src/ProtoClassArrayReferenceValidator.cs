using System;
/// <summary>
/// <para>Tests that a the string attribute contains a comma separated list of valid type names</para>
/// @Tags Validation
/// </summary>
public class ProtoClassArrayReferenceValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker attribute. The comma-separated type names are checked elsewhere.
	/// </summary>
	public ProtoClassArrayReferenceValidator(){}
	public ProtoClassArrayReferenceValidator(Type dataType, bool required = false, Type altDataType = null){ }
}
