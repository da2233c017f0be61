/// <summary>
/// DataValidatorAttribute subclass with one parameterless constructor and no fields or methods.
/// </summary>
public class ProtoHirableForagerValidator : DataValidatorAttribute
{
    public ProtoHirableForagerValidator() { }
}
