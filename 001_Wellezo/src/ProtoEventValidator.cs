/// <summary>
/// <para>Validate a proto event string</para>
/// @Tags Validation
/// </summary>
public class ProtoEventValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker for fields that hold proto event strings.
	/// </summary>
	public ProtoEventValidator() { }
}
