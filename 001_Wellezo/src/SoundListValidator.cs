/// <summary>
/// <para>Tests if the data string is a valid sound id at runtime</para>
/// </summary>
public class SoundListValidator : DataValidatorAttribute
{
	public SoundListValidator()
	{
	}
}
