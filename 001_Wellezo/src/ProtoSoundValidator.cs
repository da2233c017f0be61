/// <summary>
/// <para>Tests if the data string is a valid sound id at runtime</para>
/// @Tags Validation
/// </summary>
public class ProtoSoundValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker for fields that hold sound ids.
	/// </summary>
	public ProtoSoundValidator()
	{
	}
}
