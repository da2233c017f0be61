/*
 * DataValidatorAttribute subclass with an empty parameterless constructor and no other members.
 */
using DataValidation;

public class ProtoBoostValidator : DataValidatorAttribute
{
    public ProtoBoostValidator() { }
}
