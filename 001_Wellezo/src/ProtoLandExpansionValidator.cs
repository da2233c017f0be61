/*
 * Attribute subclass of DataValidatorAttribute, containing only a parameterless constructor with
 * an empty body.
 */
using response_shared;

public class ProtoLandExpansionValidator : DataValidatorAttribute
{
    public ProtoLandExpansionValidator() { }
}
