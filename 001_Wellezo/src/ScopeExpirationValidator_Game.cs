/*
 * Passes severity and the required flag through to ScopeExpirationValidator, and Init can later
 * copy both settings from another validator.
 */
using Valteren.Game;
using Valteren.Util;
using RSG;

public class ScopeExpirationValidator_Game : ScopeExpirationValidator
{
    public ScopeExpirationValidator_Game() : base()
    {
    }

    public ScopeExpirationValidator_Game(
            DataValidatorProblemSeverity severity, 
            bool required)
        : base(severity, required)
    {
    }

    /// <summary>
    /// Overwrites whatever values the constructor set with the other validator's values.
    /// </summary>
    public void Init(DataValidatorAttribute validator)
    {
        this.Severity = validator.Severity;
        this.Required = validator.Required;
    }
}
