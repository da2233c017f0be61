/// <summary>
/// DataValidatorAttribute subclass that declares nothing beyond an empty parameterless constructor.
/// </summary>
public class ProtoDynamicSeriesValidator : DataValidatorAttribute
{
    public ProtoDynamicSeriesValidator() { }
}
