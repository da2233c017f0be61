/// <summary>
/// <para>Tests an IconData string array exists in the game</para>
/// @Tags Validation
/// </summary>
public class IconArrayReferenceValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker attribute only. The checking is done by the code that reads the attribute.
	/// </summary>
	public IconArrayReferenceValidator()
	{
	}
}
