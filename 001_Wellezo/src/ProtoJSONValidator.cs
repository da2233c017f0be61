using System;
/// <summary>
/// <para>Tests whether a string contains valid JSON and correct inner ProtoData.  Since this is a 
/// recursive call it cannot be tested against the eval function and we have to use C# reflection.</para>
/// <para>A typical use case of this attribute is when you have a JSON string that contains a proto
/// type in it and you want to validate it when deserialized.</para>
/// 
/// <para>Test Category: Static</para>
/// @Tags Validation
/// </summary>
public class ProtoJSONValidator : DataValidatorAttribute
{
	public ProtoJSONValidator() { }
	/// <summary>
	/// The accepted proto types for the embedded JSON are passed here.
	/// </summary>
	public ProtoJSONValidator(params Type[] t) { }
}
