/// <summary>
/// @Tags Validation
/// </summary>
public class ProtoQuestValidator : DataValidatorAttribute
{
	/// <summary>
	/// Marker for fields that hold quest data.
	/// </summary>
	public ProtoQuestValidator() { }
}
