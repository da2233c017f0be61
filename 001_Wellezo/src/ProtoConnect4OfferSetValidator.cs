/*
 * Attribute deriving from DataValidatorAttribute, declaring only a parameterless constructor with
 * an empty body.
 */
using response_shared;

public class ProtoConnect4OfferSetValidator : DataValidatorAttribute
{
    public ProtoConnect4OfferSetValidator() { }
}
