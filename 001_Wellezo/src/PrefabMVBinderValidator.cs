/*
 * Validator attribute deriving from DataValidatorAttribute, adding only a parameterless
 * constructor.
 */
using DataValidation;

public class PrefabMVBinderValidator : DataValidatorAttribute
{
    public PrefabMVBinderValidator() { }
}
