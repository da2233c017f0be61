/// <summary>
/// Validator attribute deriving from DataValidatorAttribute, declaring only an empty parameterless
/// constructor.
/// </summary>
public class ProtoInAppPurchaseValidator : DataValidatorAttribute
{
    public ProtoInAppPurchaseValidator() { }
}
