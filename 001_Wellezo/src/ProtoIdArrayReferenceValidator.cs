using System;
/// <summary>
/// <para>Tests whether a comma separated string contains a list ProtoIds that are valid at runtime, optionally of a specific type.</para>
/// @Tags Validation
/// </summary>
public class ProtoIdArrayReferenceValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker attribute. The arguments are not stored here.
	/// </summary>
	public ProtoIdArrayReferenceValidator() { }
	public ProtoIdArrayReferenceValidator(Type dataType, bool required = false, Type altDataType = null) { }
}
