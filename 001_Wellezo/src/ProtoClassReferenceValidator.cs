using System;

/// <summary>
/// <para>Tests that a class reference by string value is valid at runtime.</para>
/// <para>This means the value is a full type name and exists in assembly.</para>
/// @Tags Validation
/// </summary>
public class ProtoClassReferenceValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker attribute. The arguments are not stored by this class.
	/// </summary>
	public ProtoClassReferenceValidator(){}
	public ProtoClassReferenceValidator(Type dataType, bool required = false, Type optionalAltType = null){}
}
