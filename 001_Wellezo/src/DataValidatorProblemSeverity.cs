/// <summary>
/// Validator problem levels, with Warning (0) ranked below Error (1).
/// </summary>
public enum DataValidatorProblemSeverity
{
	Warning,
	Error
}
