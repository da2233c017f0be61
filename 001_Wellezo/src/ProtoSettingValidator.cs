/// <summary>
/// <para>A simple type for testing a Proto setting, can test against unity info</para>
/// 
/// <para>Test Category: Data</para>@Tags Validation
/// </summary>
public class ProtoSettingValidator : DataValidatorAttribute
{
	public ProtoSettingValidator() { }
	/// <summary>
	/// Setting ids whose values are dialog paths.
	/// </summary>
	public static string[] TYPE_DIALOG_PATH_IDS = new string[]{ "EventBoardNoEventDialogId", "EventBoardBonusEventDialogId", "EventBoardGoalEventDialogId", "EventBoardFTUEDialogId" };
}
