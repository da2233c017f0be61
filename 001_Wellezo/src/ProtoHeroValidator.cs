/// <summary>
/// Attribute deriving from DataValidatorAttribute; its single constructor takes no arguments and
/// does nothing.
/// </summary>
public class ProtoHeroValidator : DataValidatorAttribute
{
    public ProtoHeroValidator() { }
}
